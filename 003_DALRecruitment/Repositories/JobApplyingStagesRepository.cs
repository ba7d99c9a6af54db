/*
 * Reads and changes job-application stage rows through an injected RecruitmentContext, and
 * disposing the repository disposes that context. The two candidate queries eager-load the related
 * job, work site, interview stage and user data so callers can read them without further queries.
 * One runs at once into a list; the other stays an IQueryable so callers can add filters before it
 * runs. Add, Remove and UpdateSendToManger only change what the context tracks, and none of the
 * methods here save it.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Recruitment;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public class JobApplyingStagesRepository : IJobApplyingStagesRepository<JobApplyingStages>
    {

        private RecruitmentContext _context;

        public JobApplyingStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            // Dispose(true) releases the context, and SuppressFinalize stops any finalizer in a
            // derived type from running afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // The field is set to null after the first dispose, so a repeated Dispose returns here
            // and does not dispose the context twice.
            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        public IEnumerable<JobApplyingStages> GetCandidatesForInvitation()
        {
            // Each Include path loads every navigation along it, so one query brings in the job,
            // its stages, the work site with country and city, and the position; ToList runs it
            // over every row with no filter.
            return _context.JobApplyingStages.Include(p => p.RecruitJobNavigation.RecruitJobStages)
                .Include(p => p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation)
                .Include(p => p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation)
                .Include(p => p.RecruitJobNavigation.PositionNavigation)
                .Include(p => p.PersonalInterviewStagesNavigation)
                .Include(p => p.RecruitJobNavigation)
                .Include(p => p.ForeignerUserNavigation.RecruitEmployees)
                .Include(p => p.ForeignerUserNavigation).ToList();
        }
        public IQueryable<JobApplyingStages> GetCandidatesForInterviewResultQueryable()
        {
            // This one also loads the interview schedule but not city or position, and it runs
            // only when the caller enumerates it, so the context must not be disposed before then.
            return _context.JobApplyingStages.Include(p => p.InterviewScheduleNavigation).
                      Include(p => p.RecruitJobNavigation.RecruitJobStages).Include(p => p.PersonalInterviewStagesNavigation)
                      .Include(p => p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation)
                      .Include(p => p.RecruitJobNavigation)
          .Include(p => p.ForeignerUserNavigation.RecruitEmployees)
          .Include(p => p.ForeignerUserNavigation).AsQueryable();

        }
        public JobApplyingStages GetJobApplyingStages(int id)
        {
            // Returns null when no row has the given code.
            return _context.JobApplyingStages.FirstOrDefault(p => p.JobApplyingStageCode == id);
        }

        public byte? GetGeneralTypeForRecJob(int JobApplyingStageCode)
        {
            // Takes two lookups: the stage row is read first for its RecruitJobCode, then the job
            // with that code supplies GeneralTypeCode.
            JobApplyingStages jobApplyingStage = _context.JobApplyingStages.FirstOrDefault(p => p.JobApplyingStageCode == JobApplyingStageCode);
            return _context.RecruitJobs.FirstOrDefault(p => p.RecruitJobCode == jobApplyingStage.RecruitJobCode).GeneralTypeCode;

        }
        public void Add(JobApplyingStages jobApplying)
        {
            _context.JobApplyingStages.Add(jobApplying);
        }

        public void Edit(int id, JobApplyingStages entity)
        {
            throw new NotImplementedException();
        }

        public void Remove(JobApplyingStages entity)
        {
            _context.JobApplyingStages.Remove(entity);
        }

        public void Edit(JobApplyingStages entity)
        {
            throw new NotImplementedException();
        }
        public void UpdateSendToManger(int id)
        {
            // SingleOrDefault throws if more than one row shares the code.
            var result = _context.JobApplyingStages.SingleOrDefault(p => p.JobApplyingStageCode == id);
            result.SendToManger = true;
            // Marks the whole entity as modified, so a later save writes every column, not only
            // SendToManger.
            _context.Entry(result).State = EntityState.Modified;
        }
    }
}
