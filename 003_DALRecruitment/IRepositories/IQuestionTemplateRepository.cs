/*
 * Declares maintenance of question templates and their typed answer definitions. Plain templates
 * have create, edit and remove members, while closed, numeric-range, date-range and
 * multiple-choice questions each have an edit member that pairs the template with its matching
 * answer entity or entities. Other members list question types, fetch default questions for a
 * position code, bulk-add template-position links, report whether a template can be removed, and
 * check for an existing question by type and description.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IQuestionTemplateRepository<QuestionTemplate> : IDisposable, IDomainRepository<QuestionTemplate>
    {
        IEnumerable<QuestionType> GetAllQuestionTypes();
        QuestionTemplate GetById(int id);
        IEnumerable<QuestionTemplate> GetAll();
        IQueryable<QuestionTemplate> GetAllQueryable();
        QuestionTemplate Find(int QuestionTemplateCode);
        void Add(QuestionTemplate entity);
        void Edit(QuestionTemplate entity);
        void Edit(int id, QuestionTemplate entity);
        void Remove(int id);
        int CanRemoveQuestionTemplate(int id);
        List<QuestionTemplate> GetDefaultQuestionsForJob(string positionCode);
        /// <summary>
        /// Returns an int rather than void, unlike the single-entity Add above.
        /// </summary>
        int AddRangeQuestionTemplatePositions(IList<QuestionTemplatePositions> entities);

        void EditClosedQuestion(QuestionTemplate entity, ClosedAnswer entityClosedAnswer);
        IQueryable<QuestionTemplate> GetNumRangeQuestion(int id);
        void EditNumRangeQuestion(QuestionTemplate questionTemplateEntity, NumRangeAnswer NumRangeAnswerEntity);
        void EditDateRangeQuestion(QuestionTemplate questionTemplateEntity, DateRangeAnswer dateRangeAnswerEntity);
        void EditMultiChoiceQuestion(QuestionTemplate questionTemplateEntity, List<MultiChoiceAnswer> multiChoiceAnswerEntity);
        bool IsQuestionExist(int? questionTemplateCode, int questionTypeCode, string questionDescription);
    }
}
