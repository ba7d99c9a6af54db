/*
 * Lookup of branches with an integer key and English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Branch
    {
        [Key]
        public int BranchId { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
    }
}
