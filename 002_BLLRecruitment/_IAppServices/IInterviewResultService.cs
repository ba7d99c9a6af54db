/*
 * Declares the contract for recording interview results. It offers a paged candidate search and
 * reads of a stage record, its invitation result and interview details, the last two keyed by
 * stage, user, interview-stage and recruit-job codes. Results are written by a void save.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IInterviewResultService : ILogData
    {
        PagingResult<CandidateApplyingStagesDto> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search);
        JobApplyingStageDetailDto GetJobApplyingStageById(int jobApplyingStageCode);
        InvitationResultDataDto GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode);
        InterviewDetailslDto GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode);
        void SaveInterviewResult(JobApplyingStageDetailDto model);
    }
}
