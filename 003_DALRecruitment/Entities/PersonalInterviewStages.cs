/*
 * Interview stage with English and Arabic names, a subject and body, and a NeedInvatition flag,
 * with audit data through IAudit.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class PersonalInterviewStages : IAudit
    {
        [Key]
        public int PersonalInterviewStageCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool NeedInvatition { get; set; }
        public Audit Audit { get; set; }
    }
}
