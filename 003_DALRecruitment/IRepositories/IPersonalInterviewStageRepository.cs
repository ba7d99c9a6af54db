/*
 * Declares reads over personal interview stages: all records, eager or composable, a name or a
 * record by stage code, and the evaluation interview stage links for a stage, where
 * parameterTypeCode is nullable and may be passed as null.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IPersonalInterviewStageRepository<PersonalInterviewStages> : IDisposable, IDomainRepository<PersonalInterviewStages>
    {
        IEnumerable<PersonalInterviewStages> GetAll();

        IQueryable<PersonalInterviewStages> GetAllQueryable();

        string GetPersonalInterviewStageName(int personalInterviewStageCode);
        PersonalInterviewStages GetById(int PersonalInterviewStageCode);
        IQueryable<EvaluationInterviewStage> GetEvaluationInterviewStage(int? parameterTypeCode, int personalInterviewStageCode);
    }
}
