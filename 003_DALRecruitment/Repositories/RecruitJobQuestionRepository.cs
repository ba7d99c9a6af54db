/*
 * Reads and edits the job questions attached to a recruitment job, together with the answer rows
 * of each question type: closed, number range, date range and multi choice. Every method works
 * through one shared RecruitmentContext. Writes only stage changes in that context, and no method
 * here calls SaveChanges, so the caller must save afterwards. Reads either return materialized
 * lists or entities, or deferred queries that run when enumerated and need the context still
 * alive. Dispose disposes the context and clears it, after which any other call fails.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DALTATO.ArchitectureBase.IRepositories;
using DAL.Recruitment.Models;
using DAL.Recruitment.Entities;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobQuestionRepository : IRecruitJobQuestionRepository<RecruitJobQuestion>
    {
        /// <summary>
        /// Shared by every method and set to null by Dispose, so the repository must not be used
        /// after disposal.
        /// </summary>
        private RecruitmentContext _context;

        /// <summary>
        /// Dispose later disposes the context passed in here, so the repository takes ownership of
        /// it.
        /// </summary>
        public RecruitJobQuestionRepository(RecruitmentContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Eager-loads all four answer collections, so callers can read answers of any type;
        /// returns null when no question has this code.
        /// </summary>
        public RecruitJobQuestion GetById(int id)
        {
            return _context.RecruitJobQuestions
                .Include(p => p.RecruitMultiChoiceAnswers)
                .Include(p => p.RecruitDateRangeAnswers)
                .Include(p => p.RecruitNumRangeAnswers)
                .Include(p => p.RecruitClosedAnswers)
                .Where(p => p.RecruitJobQuestionCode == id)
                .FirstOrDefault();
        }

        /// <summary>
        /// Only marks the entities as Added in the context; the rows are inserted when the caller
        /// saves.
        /// </summary>
        public void AddRange(IEnumerable<RecruitJobQuestion> entities)
        {
            _context.RecruitJobQuestions.AddRange(entities);
        }

        /// <summary>
        /// Loads the question with its answers first, so the child answer rows are known and can be
        /// marked deleted along with the question.
        /// </summary>
        public void Remove(int id)
        {
            var entity = _context.RecruitJobQuestions
                            .Include(p => p.RecruitNumRangeAnswers)
                            .Include(p => p.RecruitMultiChoiceAnswers)
                            .Include(p => p.RecruitDateRangeAnswers)
                            .Include(x => x.RecruitClosedAnswers)
                            .Where(x => x.RecruitJobQuestionCode == id).FirstOrDefault();

            // Attaches only when the context is not tracking this instance, so the removals below
            // act on tracked entities.
            if (_context.Entry(entity).State == Microsoft.EntityFrameworkCore.EntityState.Detached)
            {
                _context.RecruitJobQuestions.Attach(entity);
            }
            // Answer rows of all four types are removed before the question, so all of them are
            // marked deleted in the same save.
            _context.RecruitClosedAnswers.RemoveRange(entity.RecruitClosedAnswers);
            _context.RecruitDateRangeAnswers.RemoveRange(entity.RecruitDateRangeAnswers);
            _context.RecruitMultiChoiceAnswers.RemoveRange(entity.RecruitMultiChoiceAnswers);
            _context.RecruitNumRangeAnswers.RemoveRange(entity.RecruitNumRangeAnswers);
            _context.RecruitJobQuestions.Remove(entity);
        }

        /// <summary>
        /// A null questionTypeCode turns off the type filter; ToList runs the query at once.
        /// </summary>
        public IEnumerable<RecruitJobQuestion> GetAll(int? questionTypeCode, int recruitJobCode)
        {
            return _context.RecruitJobQuestions
                    .Include(p => p.QuestionTemplateNavigation.QuestionTypeNavigation)
                    .Where(p => questionTypeCode == null || p.QuestionTemplateNavigation.QuestionTypeCode == questionTypeCode)
                    .Where(p => p.RecruitJobCode == recruitJobCode)
                    .ToList();
        }

        /// <summary>
        /// Runs two queries: the first materializes the template codes already used by this job,
        /// the second is returned deferred and runs only when enumerated. It yields active
        /// recruitment templates, optionally of one type, that are not yet on the job. Example: if
        /// the job uses templates 4 and 9, an active template 9 is left out and template 5 is kept.
        /// </summary>
        public IEnumerable<QuestionTemplate> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode)
        {
            // Getting Questions that related to the recruitJobCode
            var lstQuestionTemplateCode = _context.RecruitJobQuestions.Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => p.QuestionTemplateCode).ToList();

            // Getting the Questions that not in lst returned above
            return _context.Rec_QuestionTemplates
                            .Include(p => p.QuestionTypeNavigation)
                            .Where(p => p.IsActive)
                            .Where(p => p.SystemMenuCode == (int)SystemMenus.Recruitment)
                            .Where(p => questionTypeCode == null || p.QuestionTypeCode == questionTypeCode)
                            .Where(p => lstQuestionTemplateCode.Contains(p.QuestionTemplateCode) == false);
        }

        /// <summary>
        /// Counts the job's questions in the database.
        /// </summary>
        public int GetRecruitJobQuestionsCount(int recruitJobCode)
        {
            return _context.RecruitJobQuestions.Where(p => p.RecruitJobCode == recruitJobCode).Count();
        }

        /// <summary>
        /// Steps through a job's questions in order of RecruitJobQuestionCode, not by any display
        /// position. Example: the job has codes 3, 7 and 12 and old code 7; isPrevious true sorts
        /// codes below 7 in descending order and returns 3, and false returns 12. At either end, no
        /// row matches and the result is null.
        /// </summary>
        public RecruitJobQuestion GetRecruitJobQuestion(int recruitJobCode
                , int oldrecruitJobQuestionCode, bool isPrevious)
        {
            // Getting Next or Prev Quesiton Code
            var recruitJobQuestions = isPrevious
                ? _context.RecruitJobQuestions
                .Where(p => p.RecruitJobQuestionCode < oldrecruitJobQuestionCode)
                .AsQueryable().OrderByDescending(p => p.RecruitJobQuestionCode)
                : _context.RecruitJobQuestions
                .Where(p => p.RecruitJobQuestionCode > oldrecruitJobQuestionCode)
                .AsQueryable().OrderBy(p => p.RecruitJobQuestionCode);

            // The job filter is added after the ordering; it still narrows the same query before
            // FirstOrDefault picks the nearest code.
            return recruitJobQuestions
                .Include(p => p.QuestionTemplateNavigation)
                .Include(p => p.QuestionTemplateNavigation.QuestionTypeNavigation)
                .Include(p => p.QuestionTemplateNavigation.MultiChoiceAnswers)
                .Where(p => p.RecruitJobCode == recruitJobCode).FirstOrDefault();
        }

        /// <summary>
        /// The type filter is guarded by search.QuestionTypeCode being non-null; paging is applied
        /// last, after both filters.
        /// </summary>
        public PagingResult<RecruitJobQuestion> GetAllPaged(RecruitJobQuestionSearch search)
        {
            return _context.RecruitJobQuestions.AsQueryable()
                    .Include(p => p.QuestionTemplateNavigation)
                    .Include(p => p.QuestionTemplateNavigation.QuestionTypeNavigation)
                    .WhereIf(search.QuestionTypeCode != null, p => p.QuestionTemplateNavigation.QuestionTypeCode == search.QuestionTypeCode)
                    .Where(p => p.RecruitJobCode == search.RecruitJobCode)
                    .ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Checks only the answer table that matches the question type; any other type code returns
        /// false without a query.
        /// </summary>
        public bool CheckRecruitJobAnswerExist(int questionTypeCode, int recruitJobQuestionCode)
        {
            switch (questionTypeCode)
            {
                case (int)QuestionTypes.ClosedQuestion:
                    return _context.RecruitClosedAnswers.Any(x => x.RecruitJobQuestionCode == recruitJobQuestionCode);
                case (int)QuestionTypes.NumRangeQuestion:
                    return _context.RecruitNumRangeAnswers.Any(x => x.RecruitJobQuestionCode == recruitJobQuestionCode);
                case (int)QuestionTypes.DateRangeQuestion:
                    return _context.RecruitDateRangeAnswers.Any(x => x.RecruitJobQuestionCode == recruitJobQuestionCode);
                case (int)QuestionTypes.MultiChoiceQuestion:
                    return _context.RecruitMultiChoiceAnswers.Any(x => x.RecruitJobQuestionCode == recruitJobQuestionCode);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Both codes must match, so a template code that differs from the question's stored
        /// template gives null; SingleOrDefault throws if more than one row matches.
        /// </summary>
        public RecruitJobQuestion GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            return _context.RecruitJobQuestions.Include(x => x.RecruitMultiChoiceAnswers)
                .Include(x => x.QuestionTemplateNavigation)
                .Include(x => x.QuestionTemplateNavigation.QuestionTemplatePositions)
                .Where(p => p.RecruitJobQuestionCode == recruitJobQuestionCode)
                .Where(p => p.QuestionTemplateCode == questionTemplateCode).SingleOrDefault();
        }

        /// <summary>
        /// Same lookup as the multi choice version, but loads date range answers.
        /// </summary>
        public RecruitJobQuestion GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            return _context.RecruitJobQuestions.Include(x => x.RecruitDateRangeAnswers)
                .Include(x => x.QuestionTemplateNavigation)
                .Include(x => x.QuestionTemplateNavigation.QuestionTemplatePositions)
                .Where(p => p.RecruitJobQuestionCode == recruitJobQuestionCode)
                .Where(p => p.QuestionTemplateCode == questionTemplateCode).SingleOrDefault();
        }

        /// <summary>
        /// Same lookup, loading number range answers.
        /// </summary>
        public RecruitJobQuestion GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            return _context.RecruitJobQuestions.Include(x => x.RecruitNumRangeAnswers)
                .Include(x => x.QuestionTemplateNavigation)
                .Include(x => x.QuestionTemplateNavigation.QuestionTemplatePositions)
                .Where(p => p.RecruitJobQuestionCode == recruitJobQuestionCode)
                .Where(p => p.QuestionTemplateCode == questionTemplateCode).SingleOrDefault();
        }

        /// <summary>
        /// Same lookup, loading closed answers.
        /// </summary>
        public RecruitJobQuestion GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            return _context.RecruitJobQuestions.Include(x => x.RecruitClosedAnswers)
                .Include(x => x.QuestionTemplateNavigation)
                .Include(x => x.QuestionTemplateNavigation.QuestionTemplatePositions)
                .Where(p => p.RecruitJobQuestionCode == recruitJobQuestionCode)
                .Where(p => p.QuestionTemplateCode == questionTemplateCode).SingleOrDefault();
        }

        /// <summary>
        /// Replaces the question's scalar settings and answers with those in the model. The answer
        /// type is taken from the template named by model.QuestionTemplateCode, not from the stored
        /// question. Only that type's answers are swapped: existing rows are removed and the
        /// model's rows added. If the type matches none of the four branches, only the four scalar
        /// fields change.
        /// </summary>
        public void UpdateQuestionAnswer(RecruitJobQuestion model)
        {
            var questionEntity = _context.RecruitJobQuestions
                        .Include(x => x.RecruitClosedAnswers)
                        .Include(x => x.RecruitDateRangeAnswers)
                        .Include(x => x.RecruitNumRangeAnswers)
                        .Include(x => x.RecruitMultiChoiceAnswers)
                        .Where(p => p.RecruitJobQuestionCode == model.RecruitJobQuestionCode).FirstOrDefault();

            var template = _context.Rec_QuestionTemplates.Where(p => p.QuestionTemplateCode == model.QuestionTemplateCode).SingleOrDefault();

            // Only these four scalar fields are copied; other properties of the model are ignored.
            questionEntity.QuestionGrade = model.QuestionGrade;
            questionEntity.QuestionKind = model.QuestionKind;
            questionEntity.IsAnswerChanged = model.IsAnswerChanged;
            questionEntity.IsMandatoryQuestion = model.IsMandatoryQuestion;

            _context.RecruitJobQuestions.Attach(questionEntity);

            if (template.QuestionTypeCode == (int)QuestionTypes.ClosedQuestion)
            {
                _context.RecruitClosedAnswers.RemoveRange(questionEntity.RecruitClosedAnswers);
                _context.RecruitClosedAnswers.AddRange(model.RecruitClosedAnswers);
            }
            else if (template.QuestionTypeCode == (int)QuestionTypes.NumRangeQuestion)
            {
                _context.RecruitNumRangeAnswers.RemoveRange(questionEntity.RecruitNumRangeAnswers);
                _context.RecruitNumRangeAnswers.AddRange(model.RecruitNumRangeAnswers);
            }
            else if (template.QuestionTypeCode == (int)QuestionTypes.DateRangeQuestion)
            {
                _context.RecruitDateRangeAnswers.RemoveRange(questionEntity.RecruitDateRangeAnswers);
                _context.RecruitDateRangeAnswers.AddRange(model.RecruitDateRangeAnswers);
            }
            else if (template.QuestionTypeCode == (int)QuestionTypes.MultiChoiceQuestion)
            {
                _context.RecruitMultiChoiceAnswers.RemoveRange(questionEntity.RecruitMultiChoiceAnswers);
                _context.RecruitMultiChoiceAnswers.AddRange(model.RecruitMultiChoiceAnswers);
            }

            // Forces the tracker to compare the loaded entity with its snapshot, so the scalar
            // edits above are marked modified before the caller saves.
            _context.ChangeTracker.DetectChanges();
        }

        /// <summary>
        /// Runs the managed disposal path and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing when called with false or after a first disposal, because the context is
        /// set to null after it is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            if (_context == null)
            {
                return;
            }
            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// SetValues copies matching scalar property values from the passed entity onto the tracked
        /// one and marks the changed ones modified; navigation collections are not copied.
        /// </summary>
        public void Edit(RecruitJobQuestion entity)
        {
            var recruitJobQuestion = _context.RecruitJobQuestions.SingleOrDefault(c => c.RecruitJobQuestionCode == entity.RecruitJobQuestionCode);
            _context.Entry(recruitJobQuestion).CurrentValues.SetValues(entity);
        }

        /// <summary>
        /// Returns the query without running it, so callers can add filters or paging before it
        /// runs against the database.
        /// </summary>
        public IQueryable<RecruitJobQuestion> GetLstRecruitJobQuestion(int recruitJobCode)
        {
            return _context.RecruitJobQuestions
                    .Include(p => p.QuestionTemplateNavigation).Include(p => p.QuestionTemplateNavigation.QuestionTypeNavigation)
                    .Include(p => p.QuestionTemplateNavigation.MultiChoiceAnswers)
                    .Where(p => p.RecruitJobCode == recruitJobCode);
        }

        /// <summary>
        /// Sums QuestionGrade over the job's questions. Example: grades 10, 15 and 25 give 50.
        /// </summary>
        public int? GetMaxTotalGrade(int recruitJobCode)
        {

            return _context.RecruitJobQuestions.Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => p.QuestionGrade).Sum();
        }

        /// <summary>
        /// Any stops at the first match, so this is cheaper than comparing the count with zero.
        /// </summary>
        public bool IsRecruitJobHaveQuestions(int recruitJobCode)
        {
            return _context.RecruitJobQuestions.Any(x => x.RecruitJobCode == recruitJobCode);

        }
    }
}
