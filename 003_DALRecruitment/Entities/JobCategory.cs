/*
 * Lookup of job categories with English and Arabic names, an active flag and audit data through
 * IAudit. Position refers to it by JobCategoryCode.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class JobCategory : IAudit
    {
        [Key]
        public int JobCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public Audit Audit { get; set; }
    }
}
