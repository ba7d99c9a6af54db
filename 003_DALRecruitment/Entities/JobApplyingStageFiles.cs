/*
 * Names one file of a job applying stage, linked by JobApplyingStageCode. Only the file name
 * string is kept.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobApplyingStageFiles
    {
        [Key]
        public int JobApplyingStageFileCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public string FileName { get; set; }
    }
}
