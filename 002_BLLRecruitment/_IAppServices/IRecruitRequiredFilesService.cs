/*
 * Declares recruit required file operations. Lookup, remove and save return Tasks and must be
 * awaited, while the full list and paged quick search stay synchronous; Save's id defaults to 0.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitRequiredFilesService : ILogData
    {
        IList<RecruitRequiredFilesDto> GetAll();
        PagingResult<RecruitRequiredFilesDto> GetAllSearch(QuickSearchDto search);
        Task<RecruitRequiredFilesDto> GetById(int id);
        Task<int> Remove(int id);
        Task<int> Save(RecruitRequiredFilesDto model, int id = 0);
    }
}
