/*
 * Repository contract for job stages. It reads a job's stages and a candidate's applying and
 * foreigner stages, updates foreigner stages, and lists personal interview stages for a list of
 * codes.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;

namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobStagesRepository<RecruitJobStages> : IDisposable, IDomainRepository<RecruitJobStages>
    {
        IEnumerable<RecruitJobStages> GetAll();
        IList<RecruitJobStages> GetRecruitJobStagesByJobCode(int id);
        List<JobApplyingStages> GetJobApplyingStages(int recruitJobCode, int foreignerUserCode);
        List<ForeignerJobStage> GetForeignerJobStagesSearch(int recruitJobCode, int foreignerUserCode);
        /// <summary>
        /// The update takes a Gregorian DateTime and a separate Hijri date string, along with the
        /// acting user code.
        /// </summary>
        void UpdateForeignerJobStages(List<ForeignerJobStage> lstInterviewStages, ForeignerJobStage currInterviewStage, DateTime currentDate, string currentDateHijri, int userCode);
        List<PersonalInterviewStages> GetPersonalInterviewStagesNotInJobStages(List<int> personalInterviewStageCodes);
    }
}
