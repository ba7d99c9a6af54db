/*
 * Boolean answer value attached to a RecruitJobQuestion through RecruitJobQuestionCode, the
 * job-level counterpart of ClosedAnswer.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitClosedAnswer
    {
        [Key]
        public int RecruitClosedAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public bool AnswerValue { get; set; }
    }
}
