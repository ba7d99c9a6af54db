/*
 * Lookup of countries with English and Arabic names, referenced by CountryCode in City,
 * RecruitEmployee and RecruitEmployeeEducation.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Country
    {
        [Key]
        public int CountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
