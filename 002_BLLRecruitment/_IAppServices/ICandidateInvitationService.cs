/*
 * Declares the service contract for moving candidates through interview invitations, job offers
 * and hiring. Candidate searches return PagingResult wrappers. Offer reads are mostly keyed by
 * recruit job code plus foreigner user code, and hiring details by apply-for-job code. Because it
 * extends ILogData, any implementation must also expose a settable LogData object.
 */
using System;
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using DAL.Recruitment.Models;

namespace BLL.Recruitment._IAppServices
{
    public interface ICandidateInvitationService : ILogData
    {
        IList<JobApplyingStagesDto> GetAll();
        PagingResult<JobApplyingStagesDto> GetAllSearch(CandidateApplyingStagesSearch search);
        /// <summary>
        /// Takes the stage record code and the interview stage code together, plus the acting user
        /// code and a DateTime that the caller supplies instead of the method reading a clock.
        /// </summary>
        JobApplyingStageDetailDto GetSendInvitation(int jobApplyingStageCode, int personalInterviewStageCode, int userCode, DateTime clientDateTime);
        void PostSendInvitation(JobApplyingStageDetailDto model);
        PagingResult<RecruitJobCandidatesDto> GetCandidatesForJobOffer(RecruitJobCandidatesSearchDto search);
        /// <summary>
        /// Returns a list, so one recruit job and foreign user pair can yield several offers;
        /// GetMaxJobOfferCode takes the same pair of keys.
        /// </summary>
        List<JobOfferDto> GetJobOffer(int recruitJobCode, int foreignerUserCode);
        JobOfferDto GetOfferDetailsById(int jobOfferCode);
        CandidateJobOfferDataDto GetCandidateJobOfferData(int recruitJobCode, int foreignerUserCode);
        List<RecruitJobOfferParameterDto> GetJobOfferParameters(int recruitJobCode);
        int SaveJobOffer(JobOfferDto model);
        int UpdateJobOfferSendEmail(JobOfferDto model);
        int CancelJobOffer(int jobOfferCode);
        int GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode);
        PagingResult<RecruitJobCandidatesDto> GetCandidatesForHire(RecruitJobCandidatesSearchDto search);
        ApplyForJobDto GetByAppliedJob(int recruitJobCode, int foreignerUserCode);
        HiringDetailsDto GetHiringDetails(int applyForJobCode);
        int SaveHiringDetails(HiringDetailsDto model);
        int UpdateCandidateIsHired(ApplyForJobDto model);
        PagingResult<ApplyForJobDto> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search);
        List<SecurityUserClientBranchDto> GetSecurityUserBranchForReqJob(int recruitJobCode, int securityUserCode);
        void UpdateJobApplyingStageSendToManger(int id);
    }
}
