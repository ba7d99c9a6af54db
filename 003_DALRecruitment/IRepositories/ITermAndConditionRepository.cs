/*
 * Repository contract for fetching, adding and editing a record and clearing approval on all
 * records. Here TermAndCondition is a generic type parameter, so any type can be bound to it.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;

namespace DAL.Recruitment.IRepositories
{
    public interface ITermAndConditionRepository<TermAndCondition> : IDisposable, IDomainRepository<TermAndCondition>
    {
        TermAndCondition GetRecruitmentTermAndCondition();
        void Add(TermAndCondition entity);
        void Edit(TermAndCondition entity);
        void SetAllApproveTermsAndConditionsToFalse();
    }
}
