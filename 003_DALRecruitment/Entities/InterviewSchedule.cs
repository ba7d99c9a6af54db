/*
 * Time slot for a job applying stage: a required date, an optional FromTime-ToTime window, and an
 * IsSelected flag. JobApplyingStages collects these slots.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class InterviewSchedule
    {
        [Key]
        public int InterviewScheduleCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? ToTime { get; set; }
        public bool IsSelected { get; set; }
    }
}
