/*
 * Declares access to job applying stage records: invitation candidates as an eager sequence,
 * interview-result candidates as a composable query, lookup by id, a nullable general-type code
 * looked up from a stage code, create, edit and remove, and a send-to-manager update by id.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IJobApplyingStagesRepository<JobApplyingStages> : IDisposable, IDomainRepository<JobApplyingStages>
    {
        IEnumerable<JobApplyingStages> GetCandidatesForInvitation();
        IQueryable<JobApplyingStages> GetCandidatesForInterviewResultQueryable();
        JobApplyingStages GetJobApplyingStages(int id);
        byte? GetGeneralTypeForRecJob(int JobApplyingStageCode);
        void Add(JobApplyingStages applyingStages);
        void Edit(int id, JobApplyingStages entity);
        void Remove(JobApplyingStages entity);
        void UpdateSendToManger(int id);
    }
}
