/*
 * Tracks one ForeignerUser's application to a RecruitJob at one personal interview stage, with a
 * navigation property for each of the three codes. SendInvetation and SendToManger are flags, and
 * TestResult is null until set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobApplyingStages
    {
        [Key]
        public int JobApplyingStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public bool SendInvetation { get; set; }
        public byte? TestResult { get; set; }
        public bool SendToManger { get; set; }
        public RecruitJob RecruitJobNavigation { get; set; }
        public ForeignerUser ForeignerUserNavigation { get; set; }
        public PersonalInterviewStages PersonalInterviewStagesNavigation { get; set; }
        /// <summary>
        /// Both collections start as empty HashSets, so rounds and schedule slots can be added to a
        /// new instance directly.
        /// </summary>
        public ICollection<JobApplyingStageDetail> JobApplyingStageDetails { get; set; } = new HashSet<JobApplyingStageDetail>();
        public ICollection<InterviewSchedule> InterviewScheduleNavigation { get; set; } = new HashSet<InterviewSchedule>();
    }
}
