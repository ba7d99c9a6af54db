/*
 * Declares a service contract for RecruitEmployeeDto records: list all, paged search, get by id,
 * remove and save (both returning int, with Save's id defaulting to 0), plus paged applications
 * per job.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using DAL.Recruitment.Models;

namespace BLL.Recruitment._IAppServices
{
    public interface ICVBankService : ILogData
    {
        IList<RecruitEmployeeDto> GetAll();
        PagingResult<RecruitEmployeeDto> GetAllSearch(CVBankSearchDto search);
        RecruitEmployeeDto GetById(int id);
        int Remove(int id);
        int Save(RecruitEmployeeDto model, int id = 0);
        PagingResult<ApplyForJobDto> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search);
    }
}
