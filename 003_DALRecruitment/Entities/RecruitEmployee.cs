/*
 * Applicant profile belonging to one ForeignerUser, with identity number, birth date, driving
 * licence issue place and a CV file path string. The nationality, country, city, visa status,
 * marital and military codes are nullable, and each pairs with a navigation property.
 * Certificates, contacts, education, experience, references and skills link back to the profile by
 * RecruitEmployeeCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployee
    {
        [Key]
        public int RecruitEmployeeCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string IdentityNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        public int? GenderCode { get; set; }
        public int? NationalityCode { get; set; }
        public int? CountryCode { get; set; }
        public int? CityCode { get; set; }
        public int? VisaStatusCode { get; set; }
        public int? MaritalCode { get; set; }
        public int? MilitaryCode { get; set; }
        public string DrivingLicenseIssuePlace { get; set; }
        public string CVFilePath { get; set; }
        public ForeignerUser ForeignerUserNavigation { get; set; }
        public Country CountryNavigation { get; set; }
        public City CityNavigation { get; set; }
        public Nationality NationalityNavigation { get; set; }
        public VisaStatus VisaStatusNavigation { get; set; }
        public MaritalStatus MaritalStatuNavigation { get; set; }
        public Military MilitaryNavigation { get; set; }
        /// <summary>
        /// Empty HashSet by default, so a new profile starts with no undeclared positions rather
        /// than null.
        /// </summary>
        public ICollection<RecruitEmployeeUndeclaredPosition> RecruitEmployeeUndeclaredPositions { get; set; } = new HashSet<RecruitEmployeeUndeclaredPosition>();
    }
}
