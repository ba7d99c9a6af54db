/*
 * Declares management of the questions attached to a recruit job: bulk add, remove by id, filtered
 * and paged listings, lookup by id, a count and a nullable maximum total grade. Each of the four
 * question types after OpenQuestion in QuestionTypes has its own getter taking both the job
 * question code and the template code. Boolean checks report whether answers exist for a question
 * and whether a job has any questions.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
     public interface IRecruitJobQuestionRepository<RecruitJobQuestion> : IDisposable, IDomainRepository<RecruitJobQuestion>
    {
        void AddRange(IEnumerable<RecruitJobQuestion> entities);
        void Remove(int id);

        /// <summary>
        /// questionTypeCode is nullable here and in GetQuestionTemplateForRecruitJob, so callers
        /// may pass null.
        /// </summary>
        IEnumerable<RecruitJobQuestion> GetAll(int? questionTypeCode, int recruitJobCode);
        IEnumerable<QuestionTemplate> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode);

        PagingResult<RecruitJobQuestion> GetAllPaged(RecruitJobQuestionSearch search);
        IQueryable<RecruitJobQuestion> GetLstRecruitJobQuestion(int recruitJobCode);
        /// <summary>
        /// Returns int?, so callers must handle a null result.
        /// </summary>
        int? GetMaxTotalGrade(int recruitJobCode);
        RecruitJobQuestion GetById(int id);
        int GetRecruitJobQuestionsCount(int recruitJobCode);

        RecruitJobQuestion GetRecruitJobQuestion(int recruitJobCode, int oldrecruitJobQuestionCode, bool isPrevious);
        bool CheckRecruitJobAnswerExist(int questionTypeCode, int recruitJobQuestionCode);
        RecruitJobQuestion GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        RecruitJobQuestion GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        RecruitJobQuestion GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        RecruitJobQuestion GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        void UpdateQuestionAnswer(RecruitJobQuestion model);
        bool IsRecruitJobHaveQuestions(int recruitJobCode);
    }
}
