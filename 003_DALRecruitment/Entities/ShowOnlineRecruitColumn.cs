/*
 * Column lookup keyed by RecruitColumnCode and referenced from RecruitJobOnlineColumn, with
 * English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ShowOnlineRecruitColumn
    {
        [Key]
        public int RecruitColumnCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
