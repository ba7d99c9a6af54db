/*
 * Assigns a security user to one branch by BranchCode; IsConsolidated is stored as an int, not a
 * bool.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class SecurityUserBranch
    {
        [Key]
        public int SecurityUserBranchCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int BranchCode { get; set; }
        public int IsConsolidated { get; set; }
    }
}
