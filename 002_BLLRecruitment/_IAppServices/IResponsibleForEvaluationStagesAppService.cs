/*
 * Declares a paged list of users filtered by a security-user search and a toggle that takes one
 * user code and a checked flag.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IResponsibleForEvaluationStagesAppService
    {
        PagingResult<ResponsibleForEvaluationStagesDto> GetAll(SecurityUserSearchDto securityUserSearchDto);
        int ToggleUserEvaluationResponsibility(int userCode, bool isChecked);
    }
}
