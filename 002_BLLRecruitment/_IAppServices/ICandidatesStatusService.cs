/*
 * Declares two paged read queries: applied jobs filtered by a recruit-job search DTO, and applying
 * stages filtered by their own search DTO. Unlike ICompanyDomainService, it does not extend
 * ILogData.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using DAL.Recruitment.Models;

namespace BLL.Recruitment._IAppServices
{
    public interface ICandidatesStatusService
    {
        PagingResult<ApplyForJobDto> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search);
        PagingResult<CandidateApplyingStagesModel> GetCandidateApplyingStages(CandidateApplyingStagesSearchDto search);
    }
}
