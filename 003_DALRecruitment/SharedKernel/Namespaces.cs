/*
 * Each empty static class gives its namespace a type, so the namespace exists in this assembly.
 */
namespace SharedKernel.Recruitment.Dto
{
    internal static class DtoNamespace
    {
    }
}

namespace SharedKernel.Recruitment.Enums
{
    internal static class EnumsNamespace
    {
    }
}

namespace SharedKernel.Recruitment.CustomEntities
{
    internal static class CustomEntitiesNamespace
    {
    }
}
