/*
 * Narrows IGenericRepository to audited classes and adds no members of its own.
 */
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IGenericAuditRepository<T> : IGenericRepository<T> where T : class, IAudit
    {
    }
}
