/*
 * Declares adding a foreigner job stage record and listing the stage records for one recruit job
 * and foreigner user.
 */
using DAL.Recruitment.Entities;
using System.Collections.Generic;

namespace DAL.Recruitment.IRepositories
{
    public interface IForeignerJobStagesRepository
    {
        void Add(ForeignerJobStage foreignerJobStage);
        List<ForeignerJobStage> GetForeignerJobStageForRecJob(int recruitJobCode, int foreignerUserCode); 
    }
}
