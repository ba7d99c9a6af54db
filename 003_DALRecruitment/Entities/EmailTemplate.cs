/*
 * Email template with a subject, body and message template, grouped by EmailTemplateTypeCode and
 * an optional GeneralTypeCode. IsDefault flags a default template, and EmailTemplateLevel links
 * templates to level codes.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class EmailTemplate
    {
        [Key]
        public int EmailTemplateCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public bool IsDefault { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageTemplate { get; set; }
        public string SubjectAppendCode { get; set; }
    }
}
