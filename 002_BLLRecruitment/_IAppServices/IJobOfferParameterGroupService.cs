/*
 * Declares list, paged quick-search, lookup, remove and save operations for job offer parameter
 * groups; Save's id is 0 when the caller omits it.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IJobOfferParameterGroupService : ILogData
    {
        IList<JobOfferParameterGroupDto> GetAll();
        PagingResult<JobOfferParameterGroupDto> GetAllSearch(QuickSearchDto search);
        JobOfferParameterGroupDto GetById(int id);
        int Remove(int id);
        int Save(JobOfferParameterGroupDto model, int id = 0);
    }
}
