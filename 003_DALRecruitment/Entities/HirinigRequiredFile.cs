/*
 * Join row linking a HirinigDetails record to a RecruitRequiredFiles entry, so one hiring record
 * can list many required files.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class HirinigRequiredFile
    {
        [Key]
        public int HirinigRequiredFileCode { get; set; }
        public int HirinigDetailCode { get; set; }
        public int RecruitRequiredFileCode { get; set; }
        public RecruitRequiredFiles RecruitRequiredFilesNavigation { get; set; }
    }
}
