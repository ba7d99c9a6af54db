/*
 * Declares a read and a save of terms-and-conditions data, and a list of foreign-user DTOs.
 */
using System.Collections.Generic;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface ITermAndConditionService : ILogData
    {
        TermAndConditionDto GetTermAndCondition();
        int Save(TermAndConditionDto model);
        List<ForeignerUserDto> GetApproveTermsAndConditions();
    }
}
