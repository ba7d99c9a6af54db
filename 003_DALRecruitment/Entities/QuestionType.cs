/*
 * Lookup of question types with English and Arabic names, referenced by
 * QuestionTemplate.QuestionTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class QuestionType
    {
        [Key]
        public int QuestionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
