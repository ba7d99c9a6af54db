/*
 * One numeric range option for a job question, bounded by the decimal values FromNumber and
 * ToNumber.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitNumRangeAnswer
    {
        [Key]
        public int RecruitNumRangeAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public decimal FromNumber { get; set; }
        public decimal ToNumber { get; set; }
    }
}
