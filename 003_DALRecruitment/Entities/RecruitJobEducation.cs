/*
 * Ties a recruit job, through RecruitJobCode, to one education entry given by EducationCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobEducation
    {
        [Key]
        public int RecruitJobEducationCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int EducationCode { get; set; }
    }
}
