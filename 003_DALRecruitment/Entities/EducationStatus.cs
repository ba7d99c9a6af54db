/*
 * Lookup of education statuses with English and Arabic names, used by RecruitEmployeeEducation
 * through EducationStatusCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class EducationStatus
    {
        [Key]
        public int EducationStatusCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
