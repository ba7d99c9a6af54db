/*
 * Work history entry of a RecruitEmployee. It has a position, optional company domain and size
 * lookups with their navigations, a company name, a job description, and a FromDate-ToDate period
 * with a TillNow flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeExperiance
    {
        [Key]
        public int RecruitEmployeeExperianceCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        /// <summary>
        /// A string, matching Position's string key, while the domain and size codes are nullable
        /// ints.
        /// </summary>
        public string PositionCode { get; set; }
        public int? CompanyDomainCode { get; set; }
        public int? CompanySizeCode { get; set; }
        public string CompanyName { get; set; }
        public string JobDescription { get; set; }
        public bool TillNow { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public Position PositionCodeNavigation { get; set; }
        public CompanyDomain CompanyDomainCodeNavigation { get; set; }
        public CompanySize CompanySizeCodeNavigation { get; set; }
    }
}
