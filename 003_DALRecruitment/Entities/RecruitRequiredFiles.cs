/*
 * Describes a required file entry with English and Arabic names, a description and a file name.
 * Audit data comes through the IAudit Audit property.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class RecruitRequiredFiles : IAudit
    {
        [Key]
        public int RecruitRequiredFileCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public Audit Audit { get; set; }
    }
}
