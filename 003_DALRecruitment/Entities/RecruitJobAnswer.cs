/*
 * Stores one candidate's answer to one question of a job, tying RecruitJobCode,
 * RecruitJobQuestionCode and ForeignerUserCode together. The answer text, an optional grade and an
 * IsTrue flag sit side by side.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobAnswer
    {
        [Key]
        public int RecruitJobAnswerCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public int? QuestionTemplateCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string AnswerValue { get; set; }
        public int? AnswerGrade { get; set; }
        public bool IsTrue { get; set; }
        public RecruitJob RecruitJobNavigation { get; set; }
        public QuestionTemplate QuestionTemplateNavigation { get; set; }
    }
}
