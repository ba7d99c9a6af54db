/*
 * Declares lookup of email template levels by Guid, and of an email template by template type code
 * with optional level and general-type codes.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;
namespace DAL.Recruitment.IRepositories
{
    public interface IEmailTemplateLevelRepository<EmailTemplateLevel> : IDisposable, IDomainRepository<EmailTemplateLevel>
    {
        EmailTemplateLevel GetById(Guid id);
        /// <summary>
        /// Fully qualified because this file does not import DAL.Recruitment.Entities.
        /// </summary>
        DAL.Recruitment.Entities.EmailTemplate GetEmailTemplate(int templateTypeCode, byte? levelCode = null , byte? generalTypeCode = null);
    }
}
