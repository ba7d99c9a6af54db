/*
 * Adds notifications through an injected RecruitmentContext and saves each one at once. Disposing
 * the repository disposes that context.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using DALTATO.ArchitectureBase.IRepositories;
using System;

namespace DAL.Recruitment.Repositories
{
    public class NotificationRepository : INotificationRepository<Notification>
    {
        private RecruitmentContext _context;
        public NotificationRepository(RecruitmentContext context)
        {
            _context = context;
        }
        public int OperationResult { get; set; }
        public void Add(Notification entity)
        {
            _context.Add(entity);
            // SaveChanges commits every pending change the context tracks, not only this
            // notification.
            _context.SaveChanges();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // The field is null after the first dispose, so later calls return here and do not
            // dispose the context again.
            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        public void Edit(Notification entity)
        {
            throw new NotImplementedException();
        }

        public void Remove(Notification entity)
        {
            throw new NotImplementedException();
        }
    }
}
