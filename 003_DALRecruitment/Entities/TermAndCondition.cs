/*
 * Holds one terms and conditions text in English and Arabic, flagged by IsRecruitment. Its audit
 * columns sit as plain nullable properties rather than through IAudit.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class TermAndCondition
    {
        [Key]
        public int TermsAndConditionsId { get; set; }
        public string TermsAndConditions { get; set; }
        public string Arabic_TermsAndConditions { get; set; }
        public bool IsRecruitment { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
