/*
 * Looks up the email template to send for a template type, trying the most specific source first.
 * A row for the given level wins. Failing that, a template matching the general type code is used,
 * and then the type's default template. Each result is a new, untracked EmailTemplate that carries
 * only subject, body, message template, subject append code and type code. The repository disposes
 * the context it is given.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public class EmailTemplateLevelRepository : IEmailTemplateLevelRepository<EmailTemplateLevel> 
    {
        private  RecruitmentContext _context;
        public EmailTemplateLevelRepository(RecruitmentContext context)
        {
            _context = context;
        }
        public void Add(EmailTemplateLevel entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Disposes the injected context, so this repository owns it and other users of the same
        /// instance lose it too.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // A call with disposing false returns at once, so the context is released only through
            // the public Dispose.
            if (!disposing) return;

            if (_context == null) return;

            _context.Dispose();
            // Clearing the field makes a second Dispose call return early instead of disposing
            // again.
            _context = null;
        }

        public void Edit(EmailTemplateLevel entity)
        {
            throw new NotImplementedException();
        }
        public EmailTemplateLevel? GetById(Guid id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// For example, with levelCode 3 and no level row for the type, generalTypeCode null skips
        /// the second lookup and the type's IsDefault template is returned. The result is null if
        /// even that is missing.
        /// </summary>
        public EmailTemplate? GetEmailTemplate(int templateTypeCode, byte? levelCode = null, byte? generalTypeCode = null)
        {
            EmailTemplate? template = null;
            if (levelCode != null)
            {
                // The nullable byte is cast so the comparison runs against the integer LevelCode
                // column. Fields are read through the navigation to the linked template.
                template = _context.EmailTemplateLevels.Where(p => p.LevelCode == (int)levelCode && p.EmailTemplateTypeCode == templateTypeCode).Select(p => new EmailTemplate()
                {
                    Subject = p.EmailTemplateNavigation.Subject,
                    Body = p.EmailTemplateNavigation.Body,
                    MessageTemplate = p.EmailTemplateNavigation.MessageTemplate,
                    SubjectAppendCode = p.EmailTemplateNavigation.SubjectAppendCode,
                    EmailTemplateTypeCode = p.EmailTemplateNavigation.EmailTemplateTypeCode
                }).FirstOrDefault();
            }

            // This also covers the case where levelCode was null and the level query never ran.
            if (template == null)
            {
                if (generalTypeCode != null)
                {
                    var byType = _context.EmailTemplates
                        .Where(p => p.EmailTemplateTypeCode == templateTypeCode)
                        .Where(p => p.GeneralTypeCode == generalTypeCode)
                        .Select(p => new EmailTemplate()
                    {
                        Subject = p.Subject,
                        Body = p.Body,
                        SubjectAppendCode = p.SubjectAppendCode,
                        EmailTemplateTypeCode = p.EmailTemplateTypeCode,
                        MessageTemplate = p.MessageTemplate,
                    }).FirstOrDefault();

                    // A general-type match is returned directly, ending the search before the
                    // default lookup.
                    if (byType != null)
                        return byType;
                }

                template = _context.EmailTemplates.Where(p => p.EmailTemplateTypeCode == templateTypeCode && p.IsDefault).Select(p => new EmailTemplate()
                {
                    Subject = p.Subject,
                    Body = p.Body,
                    SubjectAppendCode = p.SubjectAppendCode,
                    MessageTemplate = p.MessageTemplate,
                    EmailTemplateTypeCode = p.EmailTemplateTypeCode
                }).FirstOrDefault();
            }

            return template;
        }


        public void Remove(EmailTemplateLevel entity)
        {
            throw new NotImplementedException();
        }
    }
}
