/*
 * Records interview results and moves a candidate through the ordered interview stages of a
 * recruitment job. SaveInterviewResult replaces a stage detail's values, evaluation criteria and
 * files. When the result is final it also updates the stage's test result and the candidate's
 * application. An accepted result opens the next stage, found by step number in
 * ForeignerJobStages, or marks the application passed when no later stage exists; a rejected one
 * marks it not passed. All writes are only staged in the shared context, and the read methods
 * query the same context, so it must stay undisposed between calls.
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
    partial class CandidateApplyingStagesRepository : ICandidateApplyingStagesRepository, IDisposable
    {
        private RecruitmentContext _context;

        public CandidateApplyingStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }       

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the injected context, so no other holder may use it afterwards; nulling it
        /// makes repeated calls harmless.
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
        /// Returns the newest detail for the stage, the one with the highest detail code, or null
        /// when the stage has none.
        /// </summary>
        public JobApplyingStageDetail GetJobApplyingStageById(int jobApplyingStageCode)
        {
            return _context.JobApplyingStageDetails.Include(p => p.JobApplyingStageEvaluations).OrderByDescending(p=>p.JobApplyingStageDetailCode).FirstOrDefault(p => p.JobApplyingStageCode == jobApplyingStageCode);
        }
        public List<JobApplyingStageFiles> GetJobApplyingStageFiles(int jobApplyingStageCode)
        {
            return _context.JobApplyingStageFiles.Where(p => p.JobApplyingStageCode == jobApplyingStageCode).ToList();
        }
        public List<JobApplyingStageDetail> GetJobApplyingStageLst(int jobApplyingStageCode)
        {
            return _context.JobApplyingStageDetails.Include(p => p.JobApplyingStageEvaluations).Where(p => p.JobApplyingStageCode == jobApplyingStageCode).ToList();
        }
        /// <summary>
        /// Single throws if no detail, or more than one, has the incoming detail code, so the
        /// record must already exist.
        /// </summary>
        public void SaveInterviewResult(JobApplyingStageDetail interviewResult, List<JobApplyingStageFiles> jobApplyingStageFiles)
        {
            var storedInterviewResult = _context.JobApplyingStageDetails.Include(p => p.JobApplyingStageEvaluations).Single(p => p.JobApplyingStageDetailCode == interviewResult.JobApplyingStageDetailCode);
            // SetValues copies only scalar properties onto the tracked entity; the incoming
            // evaluation collection is handled separately below.
            _context.Entry(storedInterviewResult).CurrentValues.SetValues(interviewResult);

            // Old evaluations and every file of the stage are deleted, then the incoming sets are
            // added, so both end up replaced, not merged.
            _context.JobApplyingStageEvaluations.RemoveRange(storedInterviewResult.JobApplyingStageEvaluations);
            // Update files
            var oldFiles = _context.JobApplyingStageFiles.Where(p => p.JobApplyingStageCode == interviewResult.JobApplyingStageCode);
            _context.JobApplyingStageFiles.RemoveRange(oldFiles);
            // Create new files
            jobApplyingStageFiles?.ForEach(p => p.JobApplyingStageCode = interviewResult.JobApplyingStageCode);
            // With a null file list the old files are still removed, leaving the stage with no
            // files.
            if (jobApplyingStageFiles != null)
                _context.JobApplyingStageFiles.AddRange(jobApplyingStageFiles);

            // Add evaluation criteria
            foreach (JobApplyingStageEvaluation criteriaItem in interviewResult.JobApplyingStageEvaluations)
            {
                storedInterviewResult.JobApplyingStageEvaluations.Add(criteriaItem);
            }

            // Makes the tracker notice the criteria added to the tracked collection and the copied
            // values before the stage and application rows are changed.
            _context.ChangeTracker.DetectChanges();

            // Reads the status from the tracked detail, which by now holds the incoming value;
            // NoResult leaves the stage and application untouched.
            if (storedInterviewResult.ResultStatus != (byte)InterviewResultStatus.NoResult)
            {
                var jobApplyingStage = _context.JobApplyingStages.Single(p => p.JobApplyingStageCode == interviewResult.JobApplyingStageCode);
                jobApplyingStage.TestResult = storedInterviewResult.ResultStatus;//ResultStatus
                _context.Entry(jobApplyingStage).State = EntityState.Modified;                

                //Job
                var applyForJob = _context.ApplyForJobs.Single(p => p.ForeignerUserCode == jobApplyingStage.ForeignerUserCode && p.RecruitJobCode == jobApplyingStage.RecruitJobCode);
                if (storedInterviewResult.ResultStatus == (byte)InterviewResultStatus.Accepted)
                {
                    // If no ForeignerJobStages row matches the current stage, the step defaults to
                    // 0 and the lowest-numbered stage is chosen next.
                    int currentStepNumber = _context.ForeignerJobStages.Where(p => p.PersonalInterviewStageCode == jobApplyingStage.PersonalInterviewStageCode && p.RecruitJobCode == jobApplyingStage.RecruitJobCode && p.ForeignerUserCode == jobApplyingStage.ForeignerUserCode).Select(p => p.StepNumber).FirstOrDefault();
                    // Takes the stage with the smallest step above the current one. Example: steps
                    // 1, 2 and 3 with the current stage at step 2 gives step 3's stage code; at
                    // step 3 nothing is found, FirstOrDefault yields 0, and the application is
                    // marked passed.
                    int nextInterviewStageCode = _context.ForeignerJobStages.Where(p => p.RecruitJobCode == jobApplyingStage.RecruitJobCode
                    && p.ForeignerUserCode == jobApplyingStage.ForeignerUserCode
                    && p.StepNumber > currentStepNumber).OrderBy(p => p.StepNumber).Select(p => p.PersonalInterviewStageCode).FirstOrDefault();
                    if (nextInterviewStageCode > 0)
                    {
                        bool sendInvetation = _context.Rec_PersonalInterviewStages.Where(p => p.PersonalInterviewStageCode == nextInterviewStageCode).Single().NeedInvatition;
                        var nextJobApplyingStage = new JobApplyingStages
                        {
                            RecruitJobCode = jobApplyingStage.RecruitJobCode,
                            PersonalInterviewStageCode = nextInterviewStageCode,
                            ForeignerUserCode = jobApplyingStage.ForeignerUserCode,
                            SendInvetation = sendInvetation
                        };

                        // Stages that need no invitation get an empty detail at once, credited to
                        // whoever modified this result, with 0 when that is unset.
                        if (!sendInvetation)
                            nextJobApplyingStage.JobApplyingStageDetails.Add(new JobApplyingStageDetail() { CreatedBy = interviewResult.ModifiedBy ?? 0, CreationDate = interviewResult.ModificationDate.GetValueOrDefault(), CreationDateHijri = interviewResult.ModificationDateHijri });

                        _context.JobApplyingStages.Add(nextJobApplyingStage);//Add new Job Stage
                        applyForJob.PersonalInterviewStageCode = nextInterviewStageCode;
                    }
                    else
                    {
                        applyForJob.PassedStages = (byte)PassedStages.Passed;//Last stage so passed
                    }
                }
                else if (storedInterviewResult.ResultStatus == (byte)InterviewResultStatus.Rejected)
                {
                    applyForJob.PassedStages = (byte)PassedStages.NotPassed;
                }

                _context.Entry(applyForJob).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// Returned without executing, so the caller can page or filter before the query runs in
        /// the database.
        /// </summary>
        public IQueryable<JobApplyingStages> GetCandidateApplyingStages(CandidateApplyingStagesSearchDto search)
        {
            return _context.JobApplyingStages
                .Include(p => p.ForeignerUserNavigation)
                .Include(p => p.RecruitJobNavigation)
                .Include(p => p.ForeignerUserNavigation.RecruitEmployees)
                .Where(p => p.ForeignerUserCode == search.SrchForeignerUserCode && p.RecruitJobCode == search.SrchRecruitJobCode);
        }
    }
}
