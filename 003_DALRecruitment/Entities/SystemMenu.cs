/*
 * System menu lookup keyed by SystemMenuCode, holding English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class SystemMenu
    {
        [Key]
        public int SystemMenuCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
