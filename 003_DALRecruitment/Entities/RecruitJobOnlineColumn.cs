/*
 * Records an IsOnline flag for each pairing of a recruit job and a ShowOnlineRecruitColumn. Both
 * related entities are reachable through navigation properties.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobOnlineColumn
    {
        [Key]
        public int RecruitJobOnlineColumnCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int RecruitColumnCode { get; set; }
        public bool IsOnline { get; set; }
        public RecruitJob Rec_RecruitJobNavigation { get; set; }
        public ShowOnlineRecruitColumn ShowOnlineRecruitColumnNavigation { get; set; }
    }
}
