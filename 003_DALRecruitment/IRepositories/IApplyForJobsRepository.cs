/*
 * Declares data access for job applications and the records that hang off them: candidate
 * searches, lookups by recruit job and foreigner user, evaluation and email flags, applying
 * stages, job offers and hiring details. Results come in four shapes: eager lists, single records,
 * IQueryable sources that callers can filter further before they run, and PagingResult searches
 * for the offer and hire screens. Whoever holds an instance must dispose it.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using SharedKernel.Recruitment;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    /// <summary>
    /// Inside this interface ApplyForJob is a type parameter, not the entity of that name, so every
    /// member typed ApplyForJob uses whatever type the implementer binds; IUnitOfWork binds it to
    /// the ApplyForJob entity type.
    /// </summary>
    public interface IApplyForJobsRepository<ApplyForJob> : IDisposable, IDomainRepository<ApplyForJob>
    {
        IList<ApplyForJob> GetAll();

        IQueryable<ApplyForJob> GetCandidatesSearch();
        ApplyForJob GetById(int id);
        void Add(ApplyForJob entity);
        void Edit(int id, ApplyForJob entity);
        void Remove(ApplyForJob entity);
        /// <summary>
        /// Receives the date twice, as a DateTime and as a separate string, along with a user code;
        /// nothing here derives one from the other, so callers must pass both.
        /// </summary>
        void UpdateEvaluationStatus(ApplyForJob applyForJob, DateTime currentDate, string currentDateHijri, int userCode);
        /// <summary>
        /// The codes are nullable ints, so the caller's list may contain nulls.
        /// </summary>
        List<ApplyForJob> GetApplyForJobListByCodes(List<int?> applyForJobCodes);
        void UpdateCandidateSendEmailEvalStatus(int applyForJobCode, bool sendEmailEvalStatus);
        int GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode);
        List<ApplyForJob> GetApplyForJobListByRecruitJobCode(int recruitJobCode);
        bool IsRecJobInApplyForJob(int recruitJobCode);
        bool IsRecJobSubmitedInApplyForJob(int recruitJobCode);
        bool IsRecJobInApplyStages(int recruitJobCode);
        bool IsRecJobInOffers(int recruitJobCode);
        List<int> GetForeignerUserByRecruitJobCode(int recruitJobCode);
        void UpdateJobApplyingStage(JobApplyingStageDetail entity);
        List<ForeignerJobStage> GetForeignerJobStages(int recruitJobCode, int foreignerUserCode);
        ApplyForJob GetByAppliedJob(int recruitJobCode, int foreignerUserCode);

        //-------------------JobOffer-----------------
        PagingResult<RecruitJobCandidatesDto> GetCandidatesForJobOffer(RecruitJobCandidatesSearchDto search);
        List<JobOffer> GetJobOffer(int recruitJobCode, int foreignerUserCode);
        JobOffer GetOfferDetailsById(int jobOfferCode);
        List<RecruitJobOfferParameter> GetJobOfferParameters(int recruitJobCode);
        /// <summary>
        /// The argument order is the reverse of GetMaxJobOfferCode: here foreignerUserCode comes
        /// first and recruitJobCode second, so both are ints and a swap compiles silently.
        /// </summary>
        int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode);
        void AddJobOffer(JobOffer entity);
        void EditJobOffer(JobOffer entity);
        void UpdateJobOfferSendEmail(JobOffer entity);
        void JobOfferChangeStatus(JobOffer entity);
        //-----------------HireCandidatesView---------
        PagingResult<RecruitJobCandidatesDto> GetCandidatesForHire(RecruitJobCandidatesSearchDto search);
        IQueryable<HirinigDetails> GetHiringDetails(int applyForJobCode);
        void SaveHiringDetails(HirinigDetails entity);
        void UpdateCandidateIsHired(int applyForJobCode, bool? isHired);

        /// <summary>
        /// ICVBankRepository declares the same signature, but there ApplyForJob is the entity type
        /// rather than a type parameter.
        /// </summary>
        IQueryable<ApplyForJob> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search);
        List<int> GetForeignerUserForRecruitJobStage(int? recruitJobCode);
    }

}
