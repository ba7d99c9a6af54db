/*
 * Adds the candidate status query to CandidateInvitationService. It returns one page of
 * applying-stage rows for a search, with names in the current request language.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment.Models;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment.Resource;
using SharedKernel.Recruitment;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public partial class CandidateInvitationService : ICandidatesStatusService
    {
        /// <summary>
        /// Rows are ordered by JobApplyingStageCode before paging. GenderCode comes from the
        /// candidate's first RecruitEmployee row, or is 0 when there is none or its code is null.
        /// The entity's SendInvetation fills SendInvitation. The resulting
        /// CandidateApplyingStagesModel maps to CandidateApplyingStagesDto in RecruitmentProfile.
        /// </summary>
        public PagingResult<CandidateApplyingStagesModel> GetCandidateApplyingStages(CandidateApplyingStagesSearchDto search)
        {
            var result = _unitOfWork.CandidateApplyingStagesRepository.GetCandidateApplyingStages(search)
                .OrderBy(p => p.JobApplyingStageCode)
                .Select(p => new CandidateApplyingStagesModel
                {
                    JobApplyingStageCode = p.JobApplyingStageCode,
                    ForeignerUserCode = p.ForeignerUserCode,
                    RecruitJobCode = p.RecruitJobCode,
                    PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                    TestResult = p.TestResult,
                    SendInvitation = p.SendInvetation,
                    SendToManger = p.SendToManger,
                    GenderCode = p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.GenderCode).FirstOrDefault() ?? 0,
                    CandidateNmae = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                    JobPositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.PositionNavigation.Arabic_Name : p.RecruitJobNavigation.PositionNavigation.Name,
                    PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name
                }).ToPagingResult(search.PagingRequest);

            // An empty page throws NotExistdata instead of returning no rows, the same rule the CV
            // bank reads follow.
            if (result.Items == null || !result.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
            return result;
        }
    }
}
