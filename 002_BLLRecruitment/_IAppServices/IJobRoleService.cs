/*
 * Declares list, paged quick-search, lookup, remove and save operations for job roles; Save's id
 * defaults to 0 when omitted.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IJobRoleService : ILogData
    {
        IList<JobRoleDto> GetAll();
        PagingResult<JobRoleDto> GetAllSearch(QuickSearchDto search);
        JobRoleDto GetById(int id);
        int Remove(int id);
        int Save(JobRoleDto model, int id = 0);
    }
}
