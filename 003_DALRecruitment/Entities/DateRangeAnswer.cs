/*
 * Date range tied to a QuestionTemplate through QuestionTemplateCode. Both FromDate and ToDate are
 * nullable, so either end may be missing.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class DateRangeAnswer
    {
        [Key]
        public int DateRangeAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
