/*
 * One option of a multiple-choice job question, with English and Arabic descriptions and an IsTrue
 * flag.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitMultiChoiceAnswer
    {
        [Key]
        public int RecruitMultiChoiceAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public string AnswerDescription { get; set; }
        public string AnswerDescription_Arabic { get; set; }
        public bool IsTrue { get; set; }
    }
}
