/*
 * Security group lookup keyed by SecurityGroupCode, with English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class SecurityGroup
    {
        [Key]
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
