/*
 * Edits entities that carry an audit record without losing when and by whom they were created. The
 * stored row and its audit are loaded, and the incoming values are copied over both.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Repositories
{
    public class GenericAuditRepository<T> : GenericRepository<T>, IGenericAuditRepository<T> where T : class, IAudit
    {
        public GenericAuditRepository(RecruitmentContext context) : base(context)
        {
        }

        public override void Edit(int id, T entity)
        {
            var objectAudit = context.Set<T>().Find(id);
            // Loads the Audit reference explicitly, because SetValues on the parent copies scalars
            // only and never follows navigations.
            context.Entry(objectAudit).Reference(p => p.Audit).Load();
            // Copying the stored creation fields into the incoming audit keeps them from being
            // overwritten by whatever the caller sent.
            entity.Audit.CreationDate = objectAudit.Audit.CreationDate;
            entity.Audit.CreatedBy = objectAudit.Audit.CreatedBy;
            context.Entry(objectAudit).CurrentValues.SetValues(entity);
            // The audit entry gets its own SetValues, since it is tracked as a separate entry.
            context.Entry(objectAudit.Audit).CurrentValues.SetValues(entity.Audit);
        }
    }
}
