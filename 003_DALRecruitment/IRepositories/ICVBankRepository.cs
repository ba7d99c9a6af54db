/*
 * Declares create, read, edit and remove access to CV bank candidate records, plus a query over
 * job applications filtered by a search DTO that callers can compose further before it executes.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface ICVBankRepository<RecruitEmployee> : IDisposable, IDomainRepository<RecruitEmployee>
    {
        RecruitEmployee GetById(int id);
        IEnumerable<RecruitEmployee> GetAll();
        IQueryable<RecruitEmployee> GetAllQueryable();
        void Add(RecruitEmployee entity);
        void Edit(int id, RecruitEmployee entity);
        RecruitEmployee GetDetials(int id);

        IQueryable<ApplyForJob> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search);
        void Remove(int id);
    }
}
