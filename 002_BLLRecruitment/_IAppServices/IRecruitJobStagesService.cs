/*
 * Declares reads and a batch update of a foreign user's stages for one recruit job. The update
 * takes the acting user code and action date explicitly, and the user list accepts a nullable job
 * code.
 */
using System;
using System.Collections.Generic;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitJobStagesService : ILogData
    {
        List<ForeignerJobStagesDto> GetForeignerJobStagesSearch(int recruitJobCode, int foreignerUserCode);
        int UpdateForeignerJobStages(List<ForeignerJobStagesDto> lstInterviewStages, int actionBy, DateTime actionDate);
        List<ForeignerUserListDto> GetForeignerUserByRecruitJobCode(int? recruitJobCode);
    }
}
