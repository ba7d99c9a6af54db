/*
 * Declares list, paged quick-search, lookup, remove and save operations for company domains;
 * Save's id is 0 when omitted, and one method answers yes/no for a domain id.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface ICompanyDomainService : ILogData
    {
        IList<CompanyDomainDto> GetAll();
        PagingResult<CompanyDomainDto> GetAllSearch(QuickSearchDto search);
        CompanyDomainDto GetById(int id);
        int Remove(int id);
        int Save(CompanyDomainDto model, int id = 0);
        bool IsCompanyDomainExistinJobs(int id);
    }
}
