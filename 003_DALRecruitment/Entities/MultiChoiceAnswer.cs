/*
 * One option of a QuestionTemplate, with English and Arabic descriptions and an IsTrue flag,
 * listed in QuestionTemplate.MultiChoiceAnswers.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class MultiChoiceAnswer
    {
        [Key]
        public int MultiChoiceAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string AnswerDescription { get; set; }
        public string AnswerDescription_Arabic { get; set; }
        public bool IsTrue { get; set; }
    }
}
