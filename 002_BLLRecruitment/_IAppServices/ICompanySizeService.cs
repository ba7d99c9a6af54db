/*
 * Declares list, paged quick-search, lookup, remove and save operations for company sizes, with
 * Save's id defaulting to 0, plus a second unpaged list method.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface ICompanySizeService : ILogData
    {
        IList<CompanySizeDto> GetAll();
        PagingResult<CompanySizeDto> GetAllSearch(QuickSearchDto search);
        CompanySizeDto GetById(int id);
        int Remove(int id);
        int Save(CompanySizeDto model, int id = 0);
        IList<CompanySizeDto> GetAllList();
    }
}
