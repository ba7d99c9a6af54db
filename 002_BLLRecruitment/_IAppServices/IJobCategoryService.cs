/*
 * Declares list, paged quick-search, lookup, remove and save operations for job categories, with
 * Save's id defaulting to 0; GetAllJobsList returns position DTOs, not categories.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IJobCategoryService : ILogData
    {
        IList<JobCategoryDto> GetAll();
        PagingResult<JobCategoryDto> GetAllSearch(QuickSearchDto search);
        JobCategoryDto GetById(int id);
        int Remove(int id);
        int Save(JobCategoryDto model, int id = 0);
        IList<PositionDto> GetAllJobsList();
    }
}
