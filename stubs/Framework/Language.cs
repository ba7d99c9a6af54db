// Stand-in for the ERP framework's language enum (SharedKernel.Global.Data.Language).
namespace SharedKernel.Global.Data
{
    public enum Language
    {
        Arabic = 1,
        English = 2
    }
}
