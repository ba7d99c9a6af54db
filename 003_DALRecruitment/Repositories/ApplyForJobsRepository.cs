/*
 * Reads and updates job applications and their related rows (applying stages, foreigner job
 * stages, job offers with details, hiring details) through the single RecruitmentContext handed to
 * the constructor. Apart from UpdateEvaluationStatus, which calls SaveChanges itself, the mutating
 * methods only stage work in the change tracker by adding entities or marking entries or single
 * properties modified, so the caller must save. Query methods either materialize lists or return
 * IQueryable for the caller to refine. Once Dispose has run, the context field is null and any
 * further call throws.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Models;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public partial class ApplyForJobsRepository : IApplyForJobsRepository<ApplyForJob>
    {
        /// <summary>
        /// The repository disposes this context in Dispose, so it must not be used through this
        /// instance afterwards.
        /// </summary>
        private RecruitmentContext _context;
        public ApplyForJobsRepository(RecruitmentContext context)
        {
            this._context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On the finalizer path (disposing false) nothing is touched. Setting the field to null
        /// makes a second Dispose call return early.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }

        public IEnumerable<ApplyForJob> GetCandidates(ApplyForJob search)
        {
            // Built lazily: nothing reaches the database until the result is enumerated. It
            // eagerly loads the applicant user with its recruit employees, the job's position with
            // its jobs, and the job's countries.
            var query = _context.ApplyForJobs.Include(p => p.ForeignerUserNavigation).ThenInclude(p => p.RecruitEmployees).Include(p => p.RecruitJobNavigation.PositionNavigation).ThenInclude(p => p.RecruitJobs).Include(p => p.RecruitJobNavigation.RecruitJobCountries);

            return query;

        }

        public ApplyForJob GetById(int id)
        {
            // Returns null when no application has this code, and loads no navigation properties.
            return _context.ApplyForJobs.FirstOrDefault(p => p.ApplyForJobCode == id);
        }




        public IList<ApplyForJob> GetAll()
        {
            // Uses the same eager loading as GetCandidates but executes immediately into a list.
            return _context.ApplyForJobs.Include(p => p.ForeignerUserNavigation).ThenInclude(p => p.RecruitEmployees).Include(p => p.RecruitJobNavigation.PositionNavigation).ThenInclude(p => p.RecruitJobs).Include(p => p.RecruitJobNavigation.RecruitJobCountries).ToList();
        }

        public IQueryable<ApplyForJob> GetCandidatesSearch()
        {
            // Loads only the applicant user and its recruit employees, leaving filtering and
            // paging to the caller.
            return _context.ApplyForJobs.Include(p => p.ForeignerUserNavigation).ThenInclude(p => p.RecruitEmployees).AsQueryable();
        }

        public void Add(ApplyForJob entity)
        {
            _context.ApplyForJobs.Add(entity);
        }

        public void Remove(ApplyForJob entity)
        {
            _context.ApplyForJobs.Remove(entity);
        }

        public void UpdateEvaluationStatus(ApplyForJob applyForJob, DateTime currentDate, string currentDateHijri, int userCode)
        {
            // Marking the whole entry modified writes every scalar column. SaveChanges also
            // flushes any other changes pending in the context.
            _context.Entry(applyForJob).State = EntityState.Modified;
            _context.SaveChanges();
        }

        public List<ApplyForJob> GetApplyForJobListByCodes(List<int?> applyForJobCodes)
        {
            // Contains is translated into a SQL IN over the given codes. Codes with no matching
            // row simply produce nothing.
            return _context.ApplyForJobs.Where(p => applyForJobCodes.Contains(p.ApplyForJobCode)).ToList();
        }

        public void UpdateCandidateSendEmailEvalStatus(int applyForJobCode, bool sendEmailEvalStatus)
        {
            var applyForJob = _context.ApplyForJobs.FirstOrDefault(p => p.ApplyForJobCode == applyForJobCode);
            applyForJob.SendEmailEvalStatus = sendEmailEvalStatus;
            // The whole entry is marked modified, not just the flag, and nothing is saved here.
            _context.Entry(applyForJob).State = EntityState.Modified;
        }

        public List<ApplyForJob> GetApplyForJobListByRecruitJobCode(int recruitJobCode)
        {
            return _context.ApplyForJobs.Where(p => p.RecruitJobCode == recruitJobCode).ToList();
        }

        public bool IsRecJobInApplyForJob(int recruitJobCode)
        {
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode);
        }
        
        public bool IsRecJobSubmitedInApplyForJob(int recruitJobCode)
        {
            // Only rows whose flag equals true match; false, and null where the column allows it,
            // do not.
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode && p.IsSubmitted == true);
        }

        public bool IsRecJobInApplyStages(int recruitJobCode)
        {
            // The enum is cast to byte to match the type the status is compared as in the query.
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode && p.EvaluationStatus == (byte)EvaluationStatus.Accept);
        }

        public bool IsRecJobInOffers(int recruitJobCode)
        {
            return _context.ApplyForJobs.Any(p => p.RecruitJobCode == recruitJobCode && p.HaveOffers == true);
        }

        public List<int> GetForeignerUserByRecruitJobCode(int recruitJobCode)
        {
            return _context.ApplyForJobs.Where(p => p.RecruitJobCode == recruitJobCode).Select(x => x.ForeignerUserCode).ToList();
        }

        public void UpdateJobApplyingStage(JobApplyingStageDetail entity)
        {
            // Clears the stage's invitation flag and queues the new detail row. Both changes stay
            // pending until the caller saves.
            var item = _context.JobApplyingStages.FirstOrDefault(p => p.JobApplyingStageCode == entity.JobApplyingStageCode);
            item.SendInvetation = false;
            _context.Entry(item).State = EntityState.Modified;
            _context.JobApplyingStageDetails.Add(entity);
        }


        public List<ForeignerJobStage> GetForeignerJobStages(int recruitJobCode, int foreignerUserCode)
        {
            var items = _context.ForeignerJobStages.Where(p => p.RecruitJobCode == recruitJobCode).Where(p => p.ForeignerUserCode == foreignerUserCode).ToList();
            // Both branches return a non-null list, empty when the job and user have no stages.
            if (items.Count > 0)
            {
                return items;
            }
            else
            {
                return new List<ForeignerJobStage>();
            }
        }


        public ApplyForJob GetByAppliedJob(int recruitJobCode, int foreignerUserCode)
        {
            // Returns the first application for this job and user, or null if there is none.
            return _context.ApplyForJobs.FirstOrDefault(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode);
        }

        public List<JobOffer> GetJobOffer(int recruitJobCode, int foreignerUserCode)
        {
            // Returns every offer for the pair with its detail rows loaded.
            return _context.JobOffers.Include(p => p.JobOfferDetails).Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).ToList();
        }

        public JobOffer GetOfferDetailsById(int jobOfferCode)
        {
            return _context.JobOffers.Include(p => p.JobOfferDetails).FirstOrDefault(p => p.JobOfferCode == jobOfferCode);
        }

        public List<RecruitJobOfferParameter> GetJobOfferParameters(int recruitJobCode)
        {
            // Loads each parameter's JobOfferParameterNavigation together with it.
            return _context.RecruitJobOfferParameters.Include(p => p.JobOfferParameterNavigation).Where(p => p.RecruitJobCode == recruitJobCode).ToList();
        }

        public int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode)
        {
            // Gives the next serial for a new offer: with existing serials 1 and 3 it returns 4,
            // and with no offers it returns 1. If every serial is null, GetValueOrDefault turns
            // the null maximum into 0, so the result is also 1.
            if (_context.JobOffers.Any(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode))
            {
                return _context.JobOffers.Where(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode).Select(x=>x.SerialNumber).Max().GetValueOrDefault()+1;
            }
            else
            {
                return 1;
            }
        }

        public int GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode)
        {
            // Max over an empty set of codes throws, so at least one offer must exist for the
            // pair.
            return _context.JobOffers.Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).Select(p => p.JobOfferCode).Max();
        }

        public void AddJobOffer(JobOffer entity)
        {
            // Single throws unless exactly one application matches. Setting HaveOffers makes
            // IsRecJobInOffers true once saved, and excludes the user from
            // GetForeignerUserForRecruitJobStage.
            var applyForJob = _context.ApplyForJobs.Single(p => p.RecruitJobCode == entity.RecruitJobCode && p.ForeignerUserCode == entity.ForeignerUserCode);
            applyForJob.HaveOffers = true;
            _context.Entry(applyForJob).State = EntityState.Modified;
            _context.JobOffers.Add(entity);
        }

        public void EditJobOffer(JobOffer entity)
        {
            // Copies the incoming scalar values onto the tracked offer, deletes all of its
            // existing details, and attaches the incoming details in their place. DetectChanges
            // makes the tracker register the collection additions before the caller saves.
            var existOffer = _context.JobOffers.Include(x => x.JobOfferDetails).SingleOrDefault(x => x.JobOfferCode == entity.JobOfferCode);

            _context.Entry(existOffer).CurrentValues.SetValues(entity);

            _context.JobOfferDetails.RemoveRange(existOffer.JobOfferDetails);

            foreach (var item in entity.JobOfferDetails)
            {
                existOffer.JobOfferDetails.Add(item);
            }

            _context.ChangeTracker.DetectChanges();
        }

        public void UpdateJobOfferSendEmail(JobOffer entity)
        {
            // Find returns an already tracked instance if there is one, otherwise it queries. Only
            // the properties marked modified are written, so a blank subject or content keeps the
            // stored value.
            var offerEntity = _context.JobOffers.Find(entity.JobOfferCode);

            offerEntity.SendEmail = true;

            _context.Entry(offerEntity).Property(p => p.SendEmail).IsModified = true;

            if (!string.IsNullOrWhiteSpace(entity.EmailContent))
            {
                offerEntity.EmailContent = entity.EmailContent;
                _context.Entry(offerEntity).Property(p => p.EmailContent).IsModified = true;
            }

            if (!string.IsNullOrWhiteSpace(entity.EmailSubject))
            {
                offerEntity.EmailSubject = entity.EmailSubject;
                _context.Entry(offerEntity).Property(p => p.EmailSubject).IsModified = true;
            }
        }

        public void JobOfferChangeStatus(JobOffer entity)
        {
            // Only the OfferStatus column is marked, so other incoming values are ignored.
            var offerEntity = _context.JobOffers.Find(entity.JobOfferCode);
            offerEntity.OfferStatus = entity.OfferStatus;
            _context.Entry(offerEntity).Property(p => p.OfferStatus).IsModified = true;
        }

        public IQueryable<HirinigDetails> GetHiringDetails(int applyForJobCode)
        {
            // Deferred query, ordered with the highest detail code first.
            return _context.HirinigDetails.Where(p => p.ApplyForJobCode == applyForJobCode).OrderByDescending(p => p.HirinigDetailCode);
        }

        public void SaveHiringDetails(HirinigDetails entity)
        {
            //update applyForJob
            var applyForJob = _context.ApplyForJobs.FirstOrDefault(p => p.ApplyForJobCode == entity.ApplyForJobCode);
            // Only the IsHired column is written on the application, mirroring the hiring result
            // being recorded.
            applyForJob.IsHired = entity.HireResult;
            _context.Entry(applyForJob).Property(p => p.IsHired).IsModified = true;

            //save HirinigDetails
            _context.HirinigDetails.Add(entity);

        }

        public void UpdateCandidateIsHired(int applyForJobCode, bool? isHired)
        {
            // First throws when the code does not exist.
            var applyForJob = _context.ApplyForJobs.First(p => p.ApplyForJobCode == applyForJobCode);
            applyForJob.IsHired = isHired;
            _context.Entry(applyForJob).Property(p => p.IsHired).IsModified = true;
        }

        public IQueryable<ApplyForJob> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search)
        {
            // The job filter's condition is false for both null and 0, so a zero code is not
            // treated as a real job code.
            return _context.ApplyForJobs
                .WhereIf(search.SrchRecruitJobCode != null && search.SrchRecruitJobCode != 0, p => p.RecruitJobCode == search.SrchRecruitJobCode)
                .WhereIf(search.SrchForeignerUserCode != null, p => p.ForeignerUserCode == search.SrchForeignerUserCode);
        }

        public List<int> GetForeignerUserForRecruitJobStage(int? recruitJobCode)
        {
            // HaveOffers != true keeps both false and null rows. Without a job code, a user with
            // several internal applications can appear more than once.
            return _context.ApplyForJobs
                .WhereIf(recruitJobCode != null, p => p.RecruitJobCode == recruitJobCode)
                .Where(p=>p.IsInternal==true && p.HaveOffers!=true)
                .Select(x => x.ForeignerUserCode).ToList();
        }
    }
}
