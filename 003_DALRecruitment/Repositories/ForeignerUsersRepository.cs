/*
 * Reads foreigner users and stages changes to them through the injected context. Most methods only
 * change tracked state and leave saving to the caller. The terms-and-conditions update is the
 * exception: it saves at once. Lookups by id go through Find, which returns an already tracked
 * instance before querying the database. Dispose disposes the shared context and clears the field.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods.Entities;
using DALTATO.ExtensionMethods.Paginator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    internal class ForeignerUsersRepository : IForeignerUsersRepository<ForeignerUser>
    {
        private RecruitmentContext _context;
        public ForeignerUsersRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Add(ForeignerUser entity)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;

            if (_context == null) return;

            _context.Dispose();
            _context = null;
        }

        public void Edit(ForeignerUser entity)
        {
            // Update marks the entity, and the reachable entities it tracks, as modified, so all
            // their columns are written on save.
            _context.ForeignerUsers.Update(entity);
        }
       
        public void Remove(ForeignerUser entity)
        {
            throw new NotImplementedException();
        }

        public List<ForeignerUser> GetAll()
        {
            return _context.ForeignerUsers.ToList();
        }

        public IQueryable<ForeignerUser> GetAllQueryable()
        {
            // Returns a deferred query, so callers can compose filters and paging before anything
            // runs.
            return _context.ForeignerUsers.AsQueryable();
        }

        public ForeignerUser? GetById(int id)
        {
            return _context.ForeignerUsers.Find(id);
        }

        public List<ForeignerUser> GetByForeignerUserCodeList(List<int> lstForeignerUser)
        {
            // Contains over the in-memory list becomes a SQL IN filter; an empty list yields an
            // empty result.
            return _context.ForeignerUsers.Where(p => lstForeignerUser.Contains(p.ForeignerUserCode)).ToList();
        }

        public ForeignerUser? GetForeignerById(int id)
        {
            return _context.ForeignerUsers.Find(id);

        }

        public List<ForeignerUser> GetForeignerUserAndDetailsById(int id)
        {
            // The id matches at most one user, yet a list is returned, with each user's
            // RecruitEmployees loaded.
            return _context.ForeignerUsers.Include(p=>p.RecruitEmployees).Where(p => p.ForeignerUserCode == id).ToList();
        }

        public List<ForeignerUser> GetEmailForeignerUser(List<int> lstForeignerUser)
        {
            // Only users with a non-empty email are kept. Each is projected into a new untracked
            // object holding just Name and Email.
            return _context.ForeignerUsers.Where(p => lstForeignerUser.Contains(p.ForeignerUserCode) && !String.IsNullOrEmpty(p.Email))
                .Select(user => new ForeignerUser()
                {
                    Name = user.Name,
                    Email = user.Email,
                } ).ToList();
        }

        public bool ForgotPassword(int foreignerUserCode, string passwordHashed)
        {
            // Returns false when no user has that code, and true once the hash is staged.
            var foreignerUser = _context.ForeignerUsers.Find(foreignerUserCode);
            if(foreignerUser == null)
            {
                return false;
            }

            foreignerUser.Password = passwordHashed;
            // Only the Password column is flagged, so saving updates that field alone; the caller
            // must still save.
            _context.Entry(foreignerUser).Property(p => p.Password).IsModified = true;
            return true;
        }

        public void UpdateStateApproveTermsAndConditions()
        {
            // Loads every user, sets the flag on each and waits on the async loop synchronously.
            // Then it saves immediately, unlike the other methods.
            _context.ForeignerUsers.ForEachAsync(user =>
            {
                user.ApproveTermsAndConditions = true;
            }).GetAwaiter().GetResult();
            _context.SaveChanges();

        }
    }
}
