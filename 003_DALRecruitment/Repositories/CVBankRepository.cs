/*
 * Reads, lists and stages changes to recruit-employee records through an Entity Framework context
 * that the repository takes over and disposes. The two lookups by key load the same seven related
 * records, so callers can read country, city, visa and similar details without further queries.
 * The applied-jobs query is left unexecuted, so it runs only when enumerated and needs the context
 * still alive. Add, Edit and Remove only mark entities in the change tracker; nothing reaches the
 * database until the context saves.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public class CVBankRepository : ICVBankRepository<RecruitEmployee>, IDisposable
    {
        /// <summary>
        /// The repository owns this context: disposing the repository disposes it, and it is set to
        /// null so a second Dispose call does nothing.
        /// </summary>
        private RecruitmentContext _context;
        public CVBankRepository(RecruitmentContext context)
        {
            _context = context;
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

            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// Matches on ForeignerUserCode (the user's code), not on the employee's own key as GetById
        /// does; returns null when no row matches.
        /// </summary>
        public RecruitEmployee GetDetials(int id)
        {
            return _context.RecruitEmployees.Include(p => p.ForeignerUserNavigation).Include(p => p.CountryNavigation).Include(p => p.CityNavigation).Include(p => p.NationalityNavigation).Include(p => p.VisaStatusNavigation).Include(p => p.MaritalStatuNavigation).Include(p => p.MilitaryNavigation).Where(p => p.ForeignerUserCode == id).FirstOrDefault();
        }
        public RecruitEmployee GetById(int recruitEmployeeCode)
        {
            return _context.RecruitEmployees.Include(p => p.ForeignerUserNavigation).Include(p => p.CountryNavigation).Include(p => p.CityNavigation).Include(p => p.NationalityNavigation).Include(p => p.VisaStatusNavigation).Include(p => p.MaritalStatuNavigation).Include(p => p.MilitaryNavigation).Where(p => p.RecruitEmployeeCode == recruitEmployeeCode).FirstOrDefault();
        }

        /// <summary>
        /// Filters only by SrchForeignerUserCode; other search fields are ignored here. The last
        /// Include follows the path RecruitJob, then WorkSite, then Country, loading all three.
        /// </summary>
        public IQueryable<ApplyForJob> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search)
        {
            var result = _context.ApplyForJobs.Where(p => p.ForeignerUserCode == search.SrchForeignerUserCode)
                .Include(p => p.PersonalInterviewStagesNavigation)
                .Include(p => p.RecruitJobNavigation).ThenInclude(r=> r.PositionNavigation)
                .Include(p => p.ForeignerUserNavigation)
                .Include(p => p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation).AsQueryable();

            return result;
        }

        /// <summary>
        /// Loads the whole table into memory at once, while GetAllQueryable defers execution so
        /// callers can filter in the database.
        /// </summary>
        public IEnumerable<RecruitEmployee> GetAll()
        {
            return _context.RecruitEmployees.ToList();
        }

        public IQueryable<RecruitEmployee> GetAllQueryable()
        {
            return _context.RecruitEmployees.AsQueryable();
        }

        public void Edit(int id, RecruitEmployee entity)
        {
            _context.RecruitEmployees.Update(entity);
        }

        public void Remove(int id)
        {
            // Find checks tracked entities first and queries the database only when the key is not
            // already tracked.
            _context.RecruitEmployees.Remove(_context.RecruitEmployees.Find(id));
        }

        public void Remove(RecruitEmployee entity)
        {
            throw new NotSupportedException();
        }

        public void Edit(RecruitEmployee entity)
        {
            throw new NotSupportedException();
        }

        public void Add(RecruitEmployee entity)
        {
            _context.RecruitEmployees.Add(entity);
        }
    }
}
