/*
 * Lookup with English and Arabic names, referenced by RecruitEmployee.MilitaryCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Military
    {
        [Key]
        public int MilitaryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
