/*
 * Numeric range for a QuestionTemplate. Unlike DateRangeAnswer, both ends are required decimals,
 * and they are zero on a new instance.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class NumRangeAnswer
    {
        [Key]
        public int NumRangeAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public decimal FromNumber { get; set; }
        public decimal ToNumber { get; set; }
    }
}
