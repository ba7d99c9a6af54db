/*
 * Declares list, paged quick-search, lookup, remove and save operations for hiring rejection
 * reasons; Save's id defaults to 0 when omitted.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IReasonsRejectHiringService : ILogData
    {
        IList<ReasonsRejectHiringDto> GetAll();
        PagingResult<ReasonsRejectHiringDto> GetAllSearch(QuickSearchDto search);
        ReasonsRejectHiringDto GetById(int id);
        int Remove(int id);
        int Save(ReasonsRejectHiringDto model, int id = 0);
    }
}
