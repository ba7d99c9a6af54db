/*
 * Declares the repository contract for recruit jobs. It covers CRUD, queryable listings, checks on
 * active jobs, candidates and submissions, online publishing, and lookups of online columns and
 * position codes.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    /// <summary>
    /// RecruitJob here is the type parameter, so it hides the entity class of the same name inside
    /// this interface. RecruitJobOnlineColumn and ShowOnlineRecruitColumn still name entity
    /// classes.
    /// </summary>
    public interface IRecruitJobRepository<RecruitJob> : IDisposable, IDomainRepository<RecruitJob>
    {
        void Add(RecruitJob entity);
        void Edit(int id, RecruitJob entityModel);
        void Remove(RecruitJob entity);
        IEnumerable<RecruitJob> GetAll();
        IQueryable<RecruitJob> GetAllQueryable();
        RecruitJob GetById(int id);
        IQueryable<RecruitJob> GetRecruitJobDetialAsQueryable();
        bool IsRecuritJobActive(string positionCode, int jobCategoryCode, int workSiteCode, DateTime creationDate);
        void PublishOnline(int recruitJobCode);
        bool CheckJobHaveCandidates(int id);
        RecruitJob GetRecruitJobWithPosition(int recruitJobCode);
        string GetJobName(int id);
        bool IsRecJobSubmitedInApplyForJob(int recruitJobCode);
        List<RecruitJobOnlineColumn> GetRecruitJobOnlineColumnWithNavigations(int recruitJobCode);
        List<ShowOnlineRecruitColumn> GetShowOnlineRecruitColumns(List<int> recruitColumnCodes);
        IQueryable<RecruitJob> GetOnlineJobs();
        List<string> GetRecruitJobPositionCodeList(int recruitJobCode);
    }
}
