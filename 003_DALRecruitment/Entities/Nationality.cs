/*
 * Lookup of nationalities with English and Arabic names, referenced by
 * RecruitEmployee.NationalityCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Nationality
    {
        [Key]
        public int NationalityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
