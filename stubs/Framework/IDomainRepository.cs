// Stand-in for the ERP framework's repository marker interface (DALTATO.ArchitectureBase.IRepositories.IDomainRepository).
namespace DALTATO.ArchitectureBase.IRepositories
{
    public interface IDomainRepository<T>
    {
    }
}
