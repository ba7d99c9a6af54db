/*
 * Declares list, paged quick-search, lookup, remove and save operations for job types; Save's id
 * defaults to 0 when omitted.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IJobTypeService : ILogData
    {
        IList<JobTypeDto> GetAll();
        PagingResult<JobTypeDto> GetAllSearch(QuickSearchDto search);
        JobTypeDto GetById(int id);
        int Remove(int id);
        int Save(JobTypeDto model, int id = 0);
    }
}
