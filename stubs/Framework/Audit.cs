// Stand-in for the ERP framework's audit entity (SharedKernel.Global.Entities).
using System;

namespace SharedKernel.Global.Entities
{
    public interface IAudit
    {
        Audit Audit { get; set; }
    }

    public class Audit
    {
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
