/*
 * Gives read access to the data recorded against one recruitment candidate: contacts, references,
 * experience, education, skills, trainings and certificates. Each getter filters one table by
 * RecruitEmployeeCode and returns a deferred query, so the caller can add more filters or paging
 * before it runs. The context is owned and disposed by this repository.
 */
using System;
using System.Linq;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeDataRepository : IRecruitEmployeeDataRepository
    {
        /// <summary>
        /// Disposing the repository disposes this context, so queries returned earlier must be
        /// enumerated first.
        /// </summary>
        private RecruitmentContext _context;
        public RecruitEmployeeDataRepository(RecruitmentContext context)
        {
            this._context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the context once; after that the field is null and further calls do nothing.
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
        /// Nothing is read here; the SQL runs when the caller enumerates, and an unknown code
        /// simply yields an empty result.
        /// </summary>
        public IQueryable<RecruitEmployeeContact> GetRecruitEmployeeContacts(int employeeCode)
        {
            return this._context.RecruitEmployeeContacts.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
        public IQueryable<RecruitEmployeeReference> GetRecruitEmployeeReferences(int employeeCode)
        {
            return this._context.RecruitEmployeeReferences.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
        public IQueryable<RecruitEmployeeExperiance> GetRecruitEmployeeExperiances(int employeeCode)
        {
            return this._context.RecruitEmployeeExperiances.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
        public IQueryable<RecruitEmployeeEducation> GetRecruitEmployeeEducations(int employeeCode)
        {
            return this._context.RecruitEmployeeEducations.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
        public IQueryable<RecruitEmployeeSkill> GetRecruitEmployeeSkills(int employeeCode)
        {
            return this._context.RecruitEmployeeSkills.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
        public IQueryable<RecruitEmployeeTraining> GetRecruitEmployeeTrainings(int employeeCode)
        {
            return this._context.RecruitEmployeeTrainings.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
        public IQueryable<RecruitEmployeeCertificate> GetRecruitEmployeeCertificates(int employeeCode)
        {
            return this._context.RecruitEmployeeCertificates.Where(p => p.RecruitEmployeeCode == employeeCode).AsQueryable();
        }
    }
}
