/*
 * Message to a user, with a sender code that may be null, a subject, a body and a URL. The
 * optional ApplyForJobCode and PersonalInterviewStageCode tie it to an application or a stage.
 * IsRead is false on a new instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
        public int UserCode { get; set; }
        public int? FromUserCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Url { get; set; }
        public int? ApplyForJobCode { get; set; }
        public int? PersonalInterviewStageCode { get; set; }
        public DateTime? CreationDate { get; set; }
        public bool IsRead { get; set; }
    }
}
