/*
 * Lookup of marital statuses with English and Arabic names, used by RecruitEmployee through
 * MaritalCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class MaritalStatus
    {
        [Key]
        public int MaritalStatusCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
