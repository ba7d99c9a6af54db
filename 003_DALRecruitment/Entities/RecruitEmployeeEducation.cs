/*
 * Education entry of a RecruitEmployee. It has a faculty name, optional status, country and grade
 * lookups with their navigations, a graduation date, a description and a certificate file path
 * string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeEducation
    {
        [Key]
        public int RecruitEmployeeEducationCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string FacultyName { get; set; }
        public int? EducationStatusCode { get; set; }
        public int? CountryCode { get; set; }
        public int? GradeCode { get; set; }
        public DateTime? GraduationDate { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// TillNow is separate from GraduationDate, so a row can be flagged while the date stays
        /// null.
        /// </summary>
        public bool TillNow { get; set; }
        public string CertificateFilePath { get; set; }
        public EducationStatus EducationStatusNavigation { get; set; }
        public Country CountryNavigation { get; set; }
        public Grade GradeNavigation { get; set; }
    }
}
