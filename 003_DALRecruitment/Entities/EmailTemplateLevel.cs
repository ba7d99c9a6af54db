/*
 * Links an EmailTemplate to a LevelCode and also stores EmailTemplateTypeCode.
 * EmailTemplateNavigation holds the linked template.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class EmailTemplateLevel
    {
        [Key]
        public int EmailTemplateLevelCode { get; set; }
        public int EmailTemplateCode { get; set; }
        public int LevelCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public EmailTemplate EmailTemplateNavigation { get; set; }
    }
}
