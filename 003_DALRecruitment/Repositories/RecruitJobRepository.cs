/*
 * Provides Entity Framework Core data access for recruitment jobs through one RecruitmentContext
 * passed in at construction and held until disposal. Add, Remove, Edit and PublishOnline only
 * stage changes on that context and never call SaveChanges, so the caller must save the context
 * afterwards for them to reach the database. Edit and Remove first load a job together with its
 * child collections, then delete or replace those children alongside the job. The other methods
 * either run their query at once (ToList, Any, Single, FirstOrDefault) or return an IQueryable
 * that runs only when the caller enumerates it, while the context is still alive.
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
    public partial class RecruitJobRepository : IRecruitJobRepository<RecruitJob>
    {
        /// <summary>
        /// Every method uses this context, and Dispose(true) sets it to null.
        /// </summary>
        private RecruitmentContext _context;
        public RecruitJobRepository(RecruitmentContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path (disposing false) does nothing, and a second Dispose returns early
        /// because the context is already null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }
        #region IRepository
        public void Add(RecruitJob entity)
        {
            _context.RecruitJobs.Add(entity);
        }


        public IEnumerable<RecruitJob> GetAll()
        {
            return _context.RecruitJobs.ToList();
        }

        public IQueryable<RecruitJob> GetAllQueryable()
        {
            return _context.RecruitJobs.AsQueryable();
        }

        /// <summary>
        /// Matches on RecruitJobCode instead of using Find so the branches can be loaded eagerly.
        /// It returns null when no job matches.
        /// </summary>
        public RecruitJob GetById(int id)
        {
            return _context.RecruitJobs
                .Include(p => p.RecruitJobBranchs)
                .FirstOrDefault(x => x.RecruitJobCode == id);
        }

        public RecruitJob GetByPositionCode(string positionCode)
        {
            return _context.RecruitJobs.FirstOrDefault(x => x.PositionCode == positionCode);
        }

        /// <summary>
        /// Single throws InvalidOperationException when no job has this id. Loading the child
        /// collections first lets each RemoveRange mark the tracked child rows as Deleted together
        /// with the job, so saving removes the children as well.
        /// </summary>
        public void Remove(int id)
        {
            var recruitJob = _context.RecruitJobs
                .Include(p => p.RecruitJobStages)
                .Include(p => p.RecruitJobQuestions)
                .Include(p => p.ApplyForJobs)
                .Include(p => p.JobApplyingStages)
                .Include(p => p.JobOffers)
                .Include(p => p.RecruitJobBranchs)
                .Include(p => p.RecruitJobAnswers)
                .Include(p => p.RecruitJobOfferParameters)
                .Include(p => p.RecruitJobCountries)
                .Single(p => p.RecruitJobCode == id);


            _context.ApplyForJobs.RemoveRange(recruitJob.ApplyForJobs);
            _context.RecruitJobQuestions.RemoveRange(recruitJob.RecruitJobQuestions);
            _context.RecruitJobStagess.RemoveRange(recruitJob.RecruitJobStages);
            _context.JobApplyingStages.RemoveRange(recruitJob.JobApplyingStages);
            _context.JobOffers.RemoveRange(recruitJob.JobOffers);
            _context.RecruitJobAnswers.RemoveRange(recruitJob.RecruitJobAnswers);
            _context.RecruitJobOfferParameters.RemoveRange(recruitJob.RecruitJobOfferParameters);
            _context.RecruitJobCountrys.RemoveRange(recruitJob.RecruitJobCountries);
            _context.RecruitJobBranchs.RemoveRange(recruitJob.RecruitJobBranchs);
            _context.RecruitJobs.Remove(recruitJob);
        }
        /// <summary>
        /// Returns -1 when the job has at least one question and 1 otherwise. The count runs as a
        /// query on the navigation, so the questions are not loaded.
        /// </summary>
        public int CanRemoveRecruitJob(int id)
        {
            var recruitJob = _context.RecruitJobs.Find(id);

            var recruitJobQuestionsCount = _context.Entry(recruitJob).Collection(b => b.RecruitJobQuestions).Query().Count();


            return recruitJobQuestionsCount > 0 ? -1 : 1;
        }
        /// <summary>
        /// Single throws when id matches no job. The checks below use entityModel.RecruitJobCode,
        /// not id.
        /// </summary>
        public void Edit(int id, RecruitJob entityModel)
        {
            var recruitJob = _context.RecruitJobs
                .Include(p => p.RecruitJobStages)
                .Include(p => p.RecruitJobOfferParameters)
                .Include(p => p.RecruitJobCountries)
                .Include(p => p.RecruitJobEducations)
                .Include(p => p.RecruitJobBranchs)
                .Include(p => p.RecruitJobNationalities)
                .Single(p => p.RecruitJobCode == id);
            // Once any application references the job, only OnlineStatus, ShowConditionJob and
            // FilePath are taken from entityModel and its other scalar values are ignored. For
            // example, a job with one ApplyForJob row keeps its old title fields.
            if (IsRecJobInApplyForJob(entityModel.RecruitJobCode))
            {
                recruitJob.OnlineStatus = entityModel.OnlineStatus;
                recruitJob.ShowConditionJob = entityModel.ShowConditionJob;
                recruitJob.FilePath = entityModel.FilePath;
                _context.RecruitJobs.Attach(recruitJob);
                _context.Entry(recruitJob).Property(x => x.OnlineStatus).IsModified = true;
                _context.Entry(recruitJob).Property(x => x.ShowConditionJob).IsModified = true;
            }
            else
            {
                // With no applications, SetValues copies every scalar property of entityModel onto
                // the tracked job.
                _context.Entry(recruitJob).CurrentValues.SetValues(entityModel);

            }
            // Stages are replaced only while no application for the job has EvaluationStatus
            // Accept. After an acceptance, the existing stages stay and the stages in entityModel
            // are dropped.
            if (!IsRecJobInApplyStages(entityModel.RecruitJobCode))
            {
                _context.RecruitJobStagess.RemoveRange(recruitJob.RecruitJobStages);
                _context.RecruitJobStagess.AddRange(entityModel.RecruitJobStages);
            }
            // These collections are always replaced as a whole: the old rows are deleted and the
            // rows from entityModel are added. entityModel must therefore carry the complete set,
            // and an empty collection clears it.
            _context.RecruitJobOfferParameters.RemoveRange(recruitJob.RecruitJobOfferParameters);
            _context.RecruitJobOfferParameters.AddRange(entityModel.RecruitJobOfferParameters);
            _context.RecruitJobCountrys.RemoveRange(recruitJob.RecruitJobCountries);
            _context.RecruitJobCountrys.AddRange(entityModel.RecruitJobCountries);
            _context.RecruitJobEducationss.RemoveRange(recruitJob.RecruitJobEducations);
            _context.RecruitJobEducationss.AddRange(entityModel.RecruitJobEducations);
            _context.RecruitJobNationalitiess.RemoveRange(recruitJob.RecruitJobNationalities);
            _context.RecruitJobNationalitiess.AddRange(entityModel.RecruitJobNationalities);
            _context.RecruitJobBranchs.RemoveRange(recruitJob.RecruitJobBranchs);
            _context.RecruitJobBranchs.AddRange(entityModel.RecruitJobBranchs);
        }
        public bool IsRecJobInApplyForJob(int recruitJobCode)
        {
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode);
        }
        public bool IsRecJobInApplyStages(int recruitJobCode)
        {
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode && p.EvaluationStatus == (byte)EvaluationStatus.Accept);
        }
        #endregion

        /// <summary>
        /// The position, work site and category navigations are included. Execution is deferred to
        /// the caller's enumeration.
        /// </summary>
        public IQueryable<RecruitJob> GetRecruitJobDetialAsQueryable()
        {
            return _context.RecruitJobs.Include(p => p.PositionNavigation).Include(p => p.WorkSiteNavigation).Include(p => p.JobCategoryNavigation).AsQueryable();
        }
        /// <summary>
        /// Compares dates only, so a job whose last apply date falls later on the same day as
        /// creationDate still counts as active. The job must also be online and match the position,
        /// category and work site.
        /// </summary>
        public bool IsRecuritJobActive(string positionCode,int jobCategoryCode,int workSiteCode, DateTime creationDate)
        {
            return _context.RecruitJobs.Any(p => p.OnlineStatus && p.PositionCode==positionCode && p.JobCategoryCode==jobCategoryCode &&  p.WorkSiteCode==workSiteCode && p.LastApplayDate.Value.Date >= creationDate.Date);
        }


        /// <summary>
        /// Flips OnlineStatus instead of setting it, so two calls restore the original value.
        /// </summary>
        public void PublishOnline(int recruitJobCode)
        {
            var recruitJob = _context.RecruitJobs.SingleOrDefault(x => x.RecruitJobCode == recruitJobCode);
            recruitJob.OnlineStatus = !recruitJob.OnlineStatus;
            _context.RecruitJobs.Attach(recruitJob);
            _context.Entry(recruitJob).Property(x => x.OnlineStatus).IsModified = true;
        }


        public bool CheckJobHaveCandidates(int id)
        {
            return _context.ApplyForJobs.Where(p=>p.RecruitJobCode==id).Any();
        }

        public RecruitJob GetRecruitJobWithPosition(int recruitJobCode)
        {
            return _context.RecruitJobs.Include(p=>p.PositionNavigation).Where(p => p.RecruitJobCode == recruitJobCode).SingleOrDefault();
        }

        /// <summary>
        /// Returns Arabic_Name when the shared current language is Arabic and Name otherwise.
        /// Single throws when no job has this id.
        /// </summary>
        public string GetJobName(int id)
        {
            return _context.RecruitJobs.Where(p => p.RecruitJobCode == id)
                                       .Select(p => SharedKernel.Recruitment.HeaderDataProperties
                                                 .CurrentLanguage == SharedKernel.Recruitment.Languages.Arabic
                                                 ? p.PositionNavigation.Arabic_Name : p.PositionNavigation.Name )
                                       .Single();
        }
        /// <summary>
        /// Unlike IsRecJobInApplyForJob, only applications with IsSubmitted set count.
        /// </summary>
        public bool IsRecJobSubmitedInApplyForJob(int recruitJobCode)
        {
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode && p.IsSubmitted);
        }

        public List<RecruitJobOnlineColumn> GetRecruitJobOnlineColumnWithNavigations(int recruitJobCode)
        {
            return _context.RecruitJobOnlineColumns.Include(p => p.ShowOnlineRecruitColumnNavigation).Include(p=>p.Rec_RecruitJobNavigation)
                .Where(x => x.RecruitJobCode == recruitJobCode).ToList();
        }
        /// <summary>
        /// Returns the columns whose codes are not in the list, so an empty list returns every
        /// column.
        /// </summary>
        public List<ShowOnlineRecruitColumn> GetShowOnlineRecruitColumns(List<int> recruitColumnCodes)
        {
            return _context.ShowOnlineRecruitColumns.Where(x => !recruitColumnCodes.Contains(x.RecruitColumnCode)).ToList();
        }
        /// <summary>
        /// Filters on Status == 1, not on OnlineStatus, and orders by the latest last apply date
        /// first.
        /// </summary>
        public IQueryable<RecruitJob> GetOnlineJobs()
        {
            return _context.RecruitJobs.Where(p => p.Status == 1).OrderByDescending(p => p.LastApplayDate).AsQueryable();
        }

        /// <summary>
        /// Yields one position code per matching job and an empty list when none match.
        /// </summary>
        public List<string> GetRecruitJobPositionCodeList(int recruitJobCode)
        {
            var result = _context.RecruitJobs.Where(p => p.RecruitJobCode == recruitJobCode).Select(p => p.PositionCode).ToList();
            return result ?? new List<string>();
        }

        public void ApplyForJobOfUndeclaredPosition()
        {

        }
        /// <summary>
        /// Reads the job's country link rows and projects each row to its Country.
        /// </summary>
        public List<Country> GetRecruitJobCountry(int recruitJobCode)
        {
            return _context.RecruitJobCountrys.Include(p=>p.CountryNavigation).Where(p=>p.RecruitJobCode==recruitJobCode).Select(p=>p.CountryNavigation).ToList();
        }
    }
}
