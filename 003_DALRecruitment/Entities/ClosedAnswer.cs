/*
 * Boolean answer value tied to a QuestionTemplate through QuestionTemplateCode and listed in
 * QuestionTemplate.ClosedAnswers.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ClosedAnswer
    {
        [Key]
        public int ClosedAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public bool AnswerValue { get; set; }
    }
}
