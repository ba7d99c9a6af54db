/*
 * Skill level lookup keyed by SkillLevelCode, holding English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class SkillLevel
    {
        [Key]
        public int SkillLevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
