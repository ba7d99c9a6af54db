/*
 * Named skill of a RecruitEmployee with an optional SkillLevelCode. Its SkillLevel navigation is
 * the property Rec_SkillLevel.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeSkill
    {
        [Key]
        public int RecruitEmployeeSkillCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int? SkillLevelCode { get; set; }
        public string SkillName { get; set; }
        public SkillLevel Rec_SkillLevel { get; set; }
    }
}
