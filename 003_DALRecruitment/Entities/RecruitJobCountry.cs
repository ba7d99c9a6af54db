/*
 * Ties a recruit job to one country by CountryCode, with CountryNavigation holding the Country
 * entity.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobCountry
    {
        [Key]
        public int RecruitJobCountryCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int CountryCode { get; set; }
        public Country CountryNavigation { get; set; }
    }
}
