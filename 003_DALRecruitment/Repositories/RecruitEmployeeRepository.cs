/*
 * Reads recruitment candidates and their undeclared-position entries through a RecruitmentContext
 * passed to the constructor, which the repository then owns and disposes. Single-candidate lookups
 * either load the candidate with seven reference navigations included, or project only the fields
 * a caller needs. Several methods return IQueryable, so no SQL runs until the caller enumerates,
 * and the caller can add filters first. The edit method only changes tracked values; saving is
 * left to whoever calls SaveChanges on the same context.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Recruitment;
using System;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeRepository : IRecruitEmployeeRepository<RecruitEmployee>
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null, so no method may be used after disposal.
        /// </summary>
        private RecruitmentContext _context;

        public RecruitEmployeeRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The context is released only when called from Dispose(); a second call finds the field
        /// null and returns without doing anything.
        /// </summary>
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
        /// Matches on ForeignerUserCode, the user account, not the candidate key, and returns the
        /// first match or null. All seven navigations are loaded by the same query.
        /// </summary>
        public RecruitEmployee GetCandidateDetials(int id)

        {
            return _context.RecruitEmployees.Include(p => p.ForeignerUserNavigation)
                                               .Include(p => p.CountryNavigation)
                                               .Include(p => p.CityNavigation)
                                               .Include(p => p.NationalityNavigation)
                                               .Include(p => p.VisaStatusNavigation)
                                               .Include(p => p.MaritalStatuNavigation)
                                               .Include(p => p.MilitaryNavigation)
                                               .Where(p => p.ForeignerUserCode == id).FirstOrDefault();
        }

        /// <summary>
        /// Uses the same include list as GetCandidateDetials but is keyed on RecruitEmployeeCode;
        /// keep both lists in step if callers expect the same related data.
        /// </summary>
        public RecruitEmployee GetById(int recruitEmployeeCode)
        {
            var recruitEmployee = _context.RecruitEmployees.Include(p => p.ForeignerUserNavigation)
                                                           .Include(p => p.CountryNavigation)
                                                           .Include(p => p.CityNavigation)
                                                           .Include(p => p.NationalityNavigation)
                                                           .Include(p => p.VisaStatusNavigation)
                                                           .Include(p => p.MaritalStatuNavigation)
                                                           .Include(p => p.MilitaryNavigation)
                                                           .Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)
                                                           .FirstOrDefault();

            return recruitEmployee;

        }

        /// <summary>
        /// Loads only the candidate row, without the includes used above, matched on
        /// ForeignerUserCode.
        /// </summary>
        public RecruitEmployee GetCandidateByForeignerUserCode(int id)
        {
            var recruitEmployee = _context.RecruitEmployees
                  .Where(p => p.ForeignerUserCode == id)
                  .FirstOrDefault();

            return recruitEmployee;

        }

        public string GetCandidateName(int foreignerUserCode)
        {

            // SingleOrDefault throws if two candidates share the foreigner user code, unlike the
            // FirstOrDefault lookups here, and returns null when none match. Arabic_Name is picked
            // when the current language is Arabic, otherwise Name.
            return _context.RecruitEmployees
                    .Where(p => p.ForeignerUserCode == foreignerUserCode)
                    .Select(p => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name)
                    .SingleOrDefault();
        }

        public RecruitEmployee GetCandidateNameAndEmail(int foreignerUserCode)
        {
            // The returned RecruitEmployee is a new object holding only ForeignerUserNavigation;
            // every other property keeps its default value.
            return _context.RecruitEmployees
                             .Where(p => p.ForeignerUserCode == foreignerUserCode)
                             .Select(p => new RecruitEmployee
                             {
                                 ForeignerUserNavigation = p.ForeignerUserNavigation
                             })
                             .FirstOrDefault();
        }

        public IQueryable<RecruitEmployeeExperiance> GetRecruitEmployeeExperiances()
        {
            // Unfiltered and deferred: the caller decides filtering before anything is read.
            return _context.RecruitEmployeeExperiances.AsQueryable();
        }

        public IQueryable<RecruitEmployee> CandidatesUndeclaredPosition(string positionCode)
        {
            // A null or empty positionCode selects candidates with at least one undeclared
            // position; a value such as "P1" selects only those with an entry whose PositionCode
            // equals "P1".
            return _context.RecruitEmployees.Where(p => string.IsNullOrEmpty(positionCode) ? p.RecruitEmployeeUndeclaredPositions.Any() :
                                                        p.RecruitEmployeeUndeclaredPositions.Any(x => x.PositionCode == positionCode));
        }

        public IQueryable<RecruitEmployeeUndeclaredPosition> GetAllRecruitEmployeeUndeclaredPosition(int recruitEmployeeCode)
        {
            return _context.RecruitEmployeeUndeclaredPositions
                .Where(p => p.RecruitEmployeeCode == recruitEmployeeCode);
        }

        public RecruitEmployeeUndeclaredPosition GetUndeclaredPositionByEmployeeCode(int recruitEmployeeCode, string positionCode)
        {

            // Returns null when no entry matches both the candidate code and the position code.
            return _context.RecruitEmployeeUndeclaredPositions.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode && p.PositionCode == positionCode)
                .FirstOrDefault();
        }


        public void EditRecruitEmployeeUndeclaredPosition(RecruitEmployeeUndeclaredPosition entity)
        {
            // The entry must already exist: Find checks tracked entities first, then the database,
            // and returns null when nothing matches, which Entry cannot accept.
            var recruitEmployeeUndeclaredPosition = _context.RecruitEmployeeUndeclaredPositions.Find(entity.RecruitEmployeeUndeclaredPositionCode);
            // SetValues copies matching property values from the given entity onto the tracked one
            // and marks changed properties modified; nothing is written until SaveChanges.
            _context.Entry(recruitEmployeeUndeclaredPosition).CurrentValues.SetValues(entity);
        }

    }
}
