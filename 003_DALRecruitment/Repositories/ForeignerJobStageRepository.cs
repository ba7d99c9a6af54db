/*
 * Stages new foreigner job stages and reads the stages of one foreigner user for one recruit job.
 * Results include the linked personal interview stage and come back ordered by step number.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.Recruitment.Repositories
{
    internal class ForeignerJobStagesRepository : IForeignerJobStagesRepository
    {
        private readonly RecruitmentContext context;

        public ForeignerJobStagesRepository(RecruitmentContext context)
        {
            this.context = context;
        }

        public void Add(ForeignerJobStage foreignerJobStage)
        {
            // The stage is only tracked as added; it is written when the context saves.
            context.ForeignerJobStages.Add(foreignerJobStage);
        }

        public List<ForeignerJobStage> GetForeignerJobStageForRecJob(int recruitJobCode, int foreignerUserCode)
        {
            // Include loads the interview stage navigation in the same query. Ordering by
            // StepNumber gives the stages in sequence.
            return context.ForeignerJobStages.Include(p => p.PersonalInterviewStageNavigation).Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).OrderBy(p => p.StepNumber).ToList();
        }
    }
}
