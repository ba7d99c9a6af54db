/*
 * Declares queries over candidates' progress through application stages, all driven by a
 * CandidateApplyingStagesSearchDto, and the write path for an interview result together with its
 * attached files. Invitation candidates come back as IEnumerable, while interview-result
 * candidates and stage records come back as IQueryable, so only the latter can be filtered further
 * before execution.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface ICandidateApplyingStagesRepository : IDisposable
    {
        IEnumerable<CandidateApplyingStagesModel> GetCandidatesForInvitation(CandidateApplyingStagesSearchDto search);
        IQueryable<CandidateApplyingStagesModel> GetCandidatesForInterviewResult(CandidateApplyingStagesSearchDto search);

        JobApplyingStageDetail GetJobApplyingStageById(int jobApplyingStageCode);
        List<JobApplyingStageFiles> GetJobApplyingStageFiles(int id);
        List<JobApplyingStageDetail> GetJobApplyingStageLst(int jobApplyingStageCode);
        void SaveInterviewResult(JobApplyingStageDetail interviewResult, List<JobApplyingStageFiles> jobApplyingStageFiles);

        IQueryable<JobApplyingStages> GetCandidateApplyingStages(CandidateApplyingStagesSearchDto search);
    }
}
