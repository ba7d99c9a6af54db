/*
 * Size band for a company, from FromSize to ToSize. Either bound may be null, and audit data comes
 * through IAudit.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class CompanySize : IAudit
    {
        [Key]
        public int CompanySizeCode { get; set; }
        public int? FromSize { get; set; }
        public int? ToSize { get; set; }
        public Audit Audit { get; set; }
    }
}
