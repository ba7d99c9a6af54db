/*
 * Ties a recruit job, through RecruitJobCode, to one branch given by BranchId.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobBranch
    {
        [Key]
        public int RecruitJobBranchCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int BranchId { get; set; }
    }
}
