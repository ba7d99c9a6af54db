/*
 * Places one personal interview stage in a recruit job's sequence. StepNumber gives its position,
 * and the string UserCodeResponsibleInterview holds the responsible user code.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobStages
    {
        [Key]
        public int RecruitJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public int StepNumber { get; set; }
        public string UserCodeResponsibleInterview { get; set; }
        public PersonalInterviewStages PersonalInterviewStagesNavigation { get; set; }
    }
}
