/*
 * Repository over a RecruitmentContext for a job's recruitment stages, each applicant's interview
 * stages for a job, and the stage records of an application. Writes only stage changes in the
 * context through Add, Remove, RemoveRange and entry state, and no method here calls SaveChanges,
 * so the caller must save through the same context afterwards. UpdateForeignerJobStages rebuilds
 * an applicant's stage list for one job, moves the application to the current stage, and swaps any
 * pending stage record for a new one. The context is held until Dispose, which disposes it and
 * clears the field.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{

    /// <summary>
    /// RecruitJob Model Repository
    /// </summary>
    /// <seealso cref="DAL.Recruitment.IRepositories.IRecruitJobStagesRepository" />
    public class RecruitJobStagesRepository : IRecruitJobStagesRepository<RecruitJobStages>
    {
        /// <summary>
        /// Set once by the constructor; this repository disposes it in Dispose, so the context must
        /// not be shared with code that outlives the repository.
        /// </summary>
        RecruitmentContext _context;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecruitJobStagesRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public RecruitJobStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }

        #region "Dispose"
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // A false argument leaves the managed context untouched.
            if (!disposing)
                return;

            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }
        #endregion

        public List<JobApplyingStages> GetJobApplyingStages(int recruitJobCode, int foreignerUserCode)
        {
            // Returns an empty list when nothing matches; no navigation properties are loaded.
            return _context.JobApplyingStages.Where(x => x.ForeignerUserCode == foreignerUserCode && x.RecruitJobCode == recruitJobCode).ToList();
        }

        public List<ForeignerJobStage> GetForeignerJobStagesSearch(int recruitJobCode, int foreignerUserCode)
        {
            // The interview stage navigation is included so callers can read stage data from the
            // returned entities.
            return _context.ForeignerJobStages.Include(p => p.PersonalInterviewStageNavigation).Where(p => p.RecruitJobCode == recruitJobCode).Where(p => p.ForeignerUserCode == foreignerUserCode).ToList();
        }

        public void UpdateForeignerJobStages(List<ForeignerJobStage> lstInterviewStages, ForeignerJobStage currInterviewStage, DateTime currentDate, string currentDateHijri, int userCode)
        {
            // The first item supplies the applicant and job codes for the whole update, so the
            // list must not be empty.
            ForeignerJobStage firstInterviewStage = lstInterviewStages.FirstOrDefault();


            // Existing stages for this applicant and job are deleted and recreated from the list
            // rather than edited in place.
            var oldForeignerJobStages = _context.ForeignerJobStages
                .Where(x => x.ForeignerUserCode == firstInterviewStage.ForeignerUserCode && x.RecruitJobCode == firstInterviewStage.RecruitJobCode)
                .ToList();
            _context.ForeignerJobStages.RemoveRange(oldForeignerJobStages);

            foreach (var item in lstInterviewStages)
            {
                // Each stage is rebuilt from five copied fields, so any other property set on an
                // input item is not saved.
                ForeignerJobStage foreignerJobStage = new ForeignerJobStage();
                foreignerJobStage.ForeignerUserCode = item.ForeignerUserCode;
                foreignerJobStage.RecruitJobCode = item.RecruitJobCode;
                foreignerJobStage.PersonalInterviewStageCode = item.PersonalInterviewStageCode;
                foreignerJobStage.StepNumber = item.StepNumber;
                foreignerJobStage.UserCodeResponsibleInterview = item.UserCodeResponsibleInterview;
                _context.ForeignerJobStages.Add(foreignerJobStage);
            }

            // First throws InvalidOperationException when no application exists for this applicant
            // and job.
            ApplyForJob applyForJob = _context.ApplyForJobs.Where(p => p.ForeignerUserCode == firstInterviewStage.ForeignerUserCode && p.RecruitJobCode == firstInterviewStage.RecruitJobCode)
                .First();


            applyForJob.PersonalInterviewStageCode = currInterviewStage.PersonalInterviewStageCode;
            // Marking the entry Modified writes every column of the application on save.
            _context.Entry(applyForJob).State = EntityState.Modified;

            // A pending stage is one with no TestResult; only the first such record is replaced.
            var pendingJobApplyingStage = _context.JobApplyingStages.Include(z => z.JobApplyingStageDetails)
                .Where(x => x.ForeignerUserCode == firstInterviewStage.ForeignerUserCode && x.RecruitJobCode == firstInterviewStage.RecruitJobCode && x.TestResult == null)
                .FirstOrDefault();

            if (pendingJobApplyingStage != null)
            {
                // The details are removed explicitly along with their parent stage record.
                _context.JobApplyingStageDetails.RemoveRange(pendingJobApplyingStage.JobApplyingStageDetails);
                _context.JobApplyingStages.Remove(pendingJobApplyingStage);
            }

            PersonalInterviewStages personalInterviewStages = _context.Rec_PersonalInterviewStages
                  .Where(x => x.PersonalInterviewStageCode == currInterviewStage.PersonalInterviewStageCode).FirstOrDefault();

            JobApplyingStages jobApplyingStages = new JobApplyingStages();
            jobApplyingStages.RecruitJobCode = firstInterviewStage.RecruitJobCode;
            jobApplyingStages.PersonalInterviewStageCode = personalInterviewStages.PersonalInterviewStageCode;
            jobApplyingStages.ForeignerUserCode = firstInterviewStage.ForeignerUserCode;
            jobApplyingStages.SendInvetation = personalInterviewStages.NeedInvatition;

            // Stages that need no invitation get a detail row carrying the creator and creation
            // dates at once; otherwise the new stage is added with no details.
            if (personalInterviewStages.NeedInvatition == false)
            {
                JobApplyingStageDetail detail = new JobApplyingStageDetail();
                detail.CreatedBy = userCode;
                detail.CreationDate = currentDate;
                detail.CreationDateHijri = currentDateHijri;
                jobApplyingStages.JobApplyingStageDetails.Add(detail);

            }

            // The detail attached above is tracked through the navigation collection together with
            // its parent.
            _context.JobApplyingStages.Add(jobApplyingStages);
        }
        public List<PersonalInterviewStages> GetPersonalInterviewStagesNotInJobStages(List<int> personalInterviewStageCodes)
        {
            // With an empty code list every interview stage is returned.
            return _context.Rec_PersonalInterviewStages.Where(x => !personalInterviewStageCodes.Contains(x.PersonalInterviewStageCode)).ToList();
        }
        #region "Add"
        /// <summary>
        /// Add Data
        /// </summary>
        /// <param name="entity"></param>
        public void Add(RecruitJobStages entity)
        {
            // Staged only; the row is inserted when the caller saves the context.
            _context.RecruitJobStagess.Add(entity);
        }
        #endregion


        #region "Edit"
        /// <summary>
        /// Edit Data
        /// </summary>
        /// <param name="entity"></param>
        public void Edit(RecruitJobStages entity)
        {
        }
        #endregion



        #region "List"
        /// <summary>
        /// Return All Data
        /// </summary>
        /// <returns></returns>
        public IEnumerable<RecruitJobStages> GetAll()
        {
            // Loads every row into memory with its interview stage navigation.
            return _context.RecruitJobStagess.Include(x => x.PersonalInterviewStagesNavigation).ToList();
        }

        /// <summary>
        /// Return All Data
        /// </summary>
        /// <returns></returns>
        public IQueryable<RecruitJobStages> GetAllQueryable()
        {
            // No include and deferred execution: the query runs when enumerated, which needs the
            // context still undisposed.
            return _context.RecruitJobStagess.AsQueryable();
        }

        /// <summary>
        /// Queries RecruitJobs and returns the matching job, or null when none has that code.
        /// </summary>
        public RecruitJob GetById(int id)
        {
            return _context.RecruitJobs.Where(x => x.RecruitJobCode == id)
                 .FirstOrDefault();
        }
        #endregion

        public IList<RecruitJobStages> GetRecruitJobStagesByJobCode(int id)
        {
            // Runs the same query as GetRecJobStagesWithPersonalInterviewStagesByRecJobCode below.
            return _context.RecruitJobStagess.Include(x => x.PersonalInterviewStagesNavigation).Where(x => x.RecruitJobCode == id)
                 .ToList();
        }

        public IList<RecruitJobStages> GetRecJobStagesWithPersonalInterviewStagesByRecJobCode(int recruitJobCode)
        {
            return _context.RecruitJobStagess.Include(p => p.PersonalInterviewStagesNavigation)
                 .Where(x => x.RecruitJobCode == recruitJobCode)
                 .ToList();
        }

    }
}
