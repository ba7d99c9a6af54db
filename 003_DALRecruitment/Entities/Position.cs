/*
 * Job position with an optional JobCategory and the RecruitJobs that use it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Position
    {
        /// <summary>
        /// String key, so QuestionTemplatePositions and RecruitEmployeeExperiance also store
        /// PositionCode as a string.
        /// </summary>
        [Key]
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? JobCategoryCode { get; set; }
        public JobCategory JobCategoryNavigation { get; set; }
        public ICollection<RecruitJob> RecruitJobs { get; set; } = new HashSet<RecruitJob>();
    }
}
