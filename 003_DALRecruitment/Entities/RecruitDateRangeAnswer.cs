/*
 * Date range attached to a RecruitJobQuestion, mirroring DateRangeAnswer at job level. Either end
 * may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitDateRangeAnswer
    {
        [Key]
        public int RecruitDateRangeAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
