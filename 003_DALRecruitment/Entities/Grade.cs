/*
 * Lookup of grades with English and Arabic names, referenced by
 * RecruitEmployeeEducation.GradeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Grade
    {
        [Key]
        public int GradeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
