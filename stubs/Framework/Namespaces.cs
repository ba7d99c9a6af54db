// Stand-in for framework namespaces that files import without calling anything in them.
namespace DALTATO.ExtensionMethods.Entities
{
    internal static class EntitiesNamespace
    {
    }
}

namespace DALTATO.ExtensionMethods.Paginator
{
    internal static class PaginatorNamespace
    {
    }
}

namespace DALTATO.ArchitectureBase.Dto
{
    internal static class DtoNamespace
    {
    }
}

namespace DALTATO.Utilities
{
    internal static class UtilitiesNamespace
    {
    }
}

namespace SharedKernel.Global._Common
{
    internal static class CommonNamespace
    {
    }
}

namespace SharedKernel.Global.Models
{
    internal static class ModelsNamespace
    {
    }
}

namespace SharedKernel.Global.Dto.EmailDto
{
    internal static class EmailDtoNamespace
    {
    }
}
