/*
 * Ties a recruit job, through RecruitJobCode, to one nationality given by NationalityCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobNationality
    {
        [Key]
        public int RecruitJobNationalityCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int NationalityCode { get; set; }
    }
}
