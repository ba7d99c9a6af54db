/*
 * Declares candidate lookups by recruit employee code or by foreigner user code, including a
 * combined name-and-email fetch and a name-only string, plus a query over all candidate experience
 * records. Undeclared-position records are read per candidate, or per candidate and position code,
 * candidates are listed per position code, and one undeclared-position record can be edited.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitEmployeeRepository<RecruitEmployee> : IDisposable, IDomainRepository<RecruitEmployee>
    {
        RecruitEmployee GetCandidateDetials(int id);
        RecruitEmployee GetById(int recruitEmployeeCode);
        string GetCandidateName(int id);
        RecruitEmployee GetCandidateByForeignerUserCode(int id);
        RecruitEmployee GetCandidateNameAndEmail(int foreignerUserCode);
        IQueryable<RecruitEmployeeExperiance> GetRecruitEmployeeExperiances();
        IQueryable<RecruitEmployee> CandidatesUndeclaredPosition(string positionCode);

        IQueryable<RecruitEmployeeUndeclaredPosition> GetAllRecruitEmployeeUndeclaredPosition(int recruitEmployeeCode);

        RecruitEmployeeUndeclaredPosition GetUndeclaredPositionByEmployeeCode(int recruitEmployeeCode,string positionCode);

        void EditRecruitEmployeeUndeclaredPosition(RecruitEmployeeUndeclaredPosition entity);
    }
}
