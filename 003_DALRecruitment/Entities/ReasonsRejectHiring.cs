/*
 * Lookup of hiring rejection reasons with English and Arabic names and audit data. HirinigDetails
 * refers to it by RejectHiringCode.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class ReasonsRejectHiring : IAudit
    {
        [Key]
        public int RejectHiringCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
