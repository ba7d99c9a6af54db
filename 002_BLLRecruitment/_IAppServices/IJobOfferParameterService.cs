/*
 * Declares list, search, lookup, remove and save for job offer parameters, plus ordering within a
 * group. GetMaxOrderNo reads one number for a group code, and a paged query lists a single group's
 * parameters.
 */
using System;
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IJobOfferParameterService : ILogData
    {
        IList<JobOfferParameterDto> GetAll();
        PagingResult<JobOfferParameterDto> GetAllSearch(QuickSearchDto search);
        JobOfferParameterDto GetById(int id);
        int Remove(int id);
        int Save(JobOfferParameterDto model, int id = 0);
        int GetMaxOrderNo(int jobOfferParameterGroupCode);
        PagingResult<JobOfferParameterDto> GetJobOfferParameterByGroup(SearchSortingJobOfferParameterGroup searchSortingJobOfferParameterGroup);
        /// <summary>
        /// Takes the whole reordered list at once, with the timestamp and acting user code passed
        /// in by the caller.
        /// </summary>
        int UpdateJobParameterSort(List<JobOfferParameterDto> lstJobOfferParameter, DateTime currentDate, int userCode);
        List<JobOfferParameterDto> GetActiveJobOfferParameters();
    }
}
