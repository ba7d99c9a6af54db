/*
 * Holds one training record for a recruit employee, linked by RecruitEmployeeCode; hours and both
 * dates are nullable, so any of them may be left unset.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeTraining
    {
        [Key]
        public int RecruitEmployeeTrainingCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string TrainingCompanyName { get; set; }
        public string TrainingAddress { get; set; }
        public int? TrainingHours { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string CertificateFilePath { get; set; }
    }
}
