/*
 * Certificate of a RecruitEmployee with a name, a FromDate-ToDate period and a file path string.
 * Both dates are nullable, and TillNow is a separate flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeCertificate
    {
        [Key]
        public int RecruitEmployeeCertificateCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string CertificateName { get; set; }
        public bool TillNow { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string CertificateFilePath { get; set; }
    }
}
