/*
 * Declares list, paged quick-search, lookup, remove and save operations for personal interview
 * stages; Save's id defaults to 0 when the caller omits it.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IPersonalInterviewStagesService : ILogData
    {
        IList<PersonalInterviewStagesDto> GetAll();
        PagingResult<PersonalInterviewStagesDto> GetAllSearch(QuickSearchDto search);
        PersonalInterviewStagesDto GetById(int id);
        int Remove(int id);
        int Save(PersonalInterviewStagesDto model, int id = 0);
    }
}
