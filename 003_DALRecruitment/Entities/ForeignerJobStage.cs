/*
 * Places one ForeignerUser's application to one recruit job, identified by the RecruitJobCode and
 * ForeignerUserCode pair, at a personal interview stage. StepNumber orders the stages.
 * UserCodeResponsibleInterview is a string, unlike the integer user codes.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ForeignerJobStage
    {
        [Key]
        public int ForeignerJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public int StepNumber { get; set; }
        public string UserCodeResponsibleInterview { get; set; }
        public PersonalInterviewStages PersonalInterviewStageNavigation { get; set; }
    }
}
