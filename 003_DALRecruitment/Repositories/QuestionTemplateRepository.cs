/*
 * Reads and edits question templates through a shared RecruitmentContext. A template has position
 * links and one of four answer kinds (closed, numeric range, date range, multiple choice). Add,
 * Edit, Remove and the typed Edit methods only stage changes on the context, so the caller must
 * call SaveChanges afterwards. AddRangeQuestionTemplatePositions is the only method that saves by
 * itself. Each edit loads the stored row, copies the incoming scalar values onto it while keeping
 * the original creator and creation date, then replaces every position link.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using SharedKernel.Global.Entities;

using Microsoft.EntityFrameworkCore;


namespace DAL.Recruitment.Repositories
{
    public partial class QuestionTemplateRepository : IQuestionTemplateRepository<QuestionTemplate>
    {
        /// <summary>
        /// The repository disposes this context, so any other component sharing the same instance
        /// loses it too.
        /// </summary>
        private RecruitmentContext _context;
        public QuestionTemplateRepository(RecruitmentContext context)
        {
            this._context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed context is released; a second call finds the field null and returns at
        /// once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// Materialised with ToList, so the query runs immediately rather than when the caller
        /// enumerates.
        /// </summary>
        public IEnumerable<QuestionType> GetAllQuestionTypes()
        {
            return _context.Rec_QuestionTypes.ToList();
        }
        public void Add(QuestionTemplate entity)
        {

            _context.Rec_QuestionTemplates.Add(entity);
        }

        public void Edit(QuestionTemplate entity)
        {
            // Checked before loading the row: once any job question points at this template, most
            // of its fields are frozen.
            var isRecruitJobQuestion = _context.RecruitJobQuestions.Any(p => p.QuestionTemplateCode == entity.QuestionTemplateCode);


            var old = _context.Rec_QuestionTemplates.Include(x => x.QuestionTemplatePositions).FirstOrDefault(x => x.QuestionTemplateCode == entity.QuestionTemplateCode);
            // The incoming Audit is overwritten with the stored creator and date, so the later
            // SetValues on Audit cannot change who created the row or when.
            entity.Audit.CreationDate = old.Audit.CreationDate;
            entity.Audit.CreatedBy = old.Audit.CreatedBy;
            // For a template already used by a job, only IsActive and IsDefaultForNewJob are
            // copied; the description, type and other columns keep their stored values.
            if (isRecruitJobQuestion)
            {
                old.IsActive = entity.IsActive;
                old.IsDefaultForNewJob = entity.IsDefaultForNewJob;
                // This forces the flag into the UPDATE even when change detection sees the same
                // value.
                _context.Entry(old).Property(p => p.IsDefaultForNewJob).IsModified = true;
            }
            else
            {
                // SetValues copies scalar properties only; navigation collections such as
                // positions are handled below.
                _context.Entry(old).CurrentValues.SetValues(entity);
            }
            
            _context.Entry(old.Audit).CurrentValues.SetValues(entity.Audit);

            // Links are replaced wholesale: every stored link is deleted and every incoming one
            // inserted, even when the two lists match. ToList snapshots the collection before
            // removal changes it.
            _context.Rec_QuestionTemplatePositions.RemoveRange(old.QuestionTemplatePositions.ToList());
            _context.Rec_QuestionTemplatePositions.AddRange(entity.QuestionTemplatePositions);
        }
        public QuestionTemplate Find(int QuestionTemplateCode)
        {
            return _context.Rec_QuestionTemplates.Include(x => x.QuestionTemplatePositions).
                FirstOrDefault(x => x.QuestionTemplateCode == QuestionTemplateCode);
        }
        public IEnumerable<QuestionTemplate> GetAll()
        {
            return _context.Rec_QuestionTemplates.ToList();
        }
        /// <summary>
        /// Deferred: nothing runs until the caller enumerates, so the context must still be alive
        /// then.
        /// </summary>
        public IQueryable<QuestionTemplate> GetAllQueryable()
        {
            return _context.Rec_QuestionTemplates.AsQueryable();
        }
        /// <summary>
        /// Loads every child collection, so one call gives the positions, all four answer kinds and
        /// the job usages.
        /// </summary>
        public QuestionTemplate GetById(int id)
        {
            return _context.Rec_QuestionTemplates.Include(x => x.QuestionTemplatePositions).Include(x => x.ClosedAnswers).Include(x => x.NumRangeAnswers)
                .Include(x => x.DateRangeAnswers).Include(x => x.MultiChoiceAnswers).Include(x => x.RecruitJobQuestions).FirstOrDefault(x => x.QuestionTemplateCode == id);
        }
        public void Remove(int id)
        {
            var entityToDelete = this._context.Rec_QuestionTemplates.Find(id);
            // Only the answer table that matches the template's type is cleared; a type outside
            // the four cases deletes no answers.
            switch (entityToDelete.QuestionTypeCode)
            {
                case (int)QuestionTypes.ClosedQuestion:
                    this._context.Rec_ClosedAnswers.RemoveRange(this._context.Rec_ClosedAnswers.Where(p => p.QuestionTemplateCode == entityToDelete.QuestionTemplateCode));
                    break;
                case (int)QuestionTypes.NumRangeQuestion:
                    this._context.NumRangeAnswers.RemoveRange(this._context.NumRangeAnswers.Where(p => p.QuestionTemplateCode == entityToDelete.QuestionTemplateCode));
                    break;
                case (int)QuestionTypes.DateRangeQuestion:
                    this._context.Rec_DateRangeAnswers.RemoveRange(this._context.Rec_DateRangeAnswers.Where(p => p.QuestionTemplateCode == entityToDelete.QuestionTemplateCode));
                    break;
                case (int)QuestionTypes.MultiChoiceQuestion:
                    this._context.Rec_MultiChoiceAnswers.RemoveRange(this._context.Rec_MultiChoiceAnswers.Where(p => p.QuestionTemplateCode == entityToDelete.QuestionTemplateCode));
                    break;
                default:
                    break;
            }


            // Answers and position links are staged for deletion together with the template, and
            // all of it is written at the next SaveChanges.
            this._context.Rec_QuestionTemplatePositions.RemoveRange(entityToDelete.QuestionTemplatePositions);
            this._context.Rec_QuestionTemplates.Remove(entityToDelete);
        }
        public int CanRemoveQuestionTemplate(int id)
        {
            QuestionTemplate entity = _context.Rec_QuestionTemplates.Find(id);
            // Query().Count() counts job usages in the database without loading the collection
            // into memory.
            var isUsedOnSomeJob = _context.Entry(entity).Collection(b => b.RecruitJobQuestions).Query().Count();
            // Signals with numbers rather than a bool: -1 if any job uses the template, 1
            // otherwise; e.g. a template on 2 jobs gives -1.
            if (isUsedOnSomeJob > 0)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        /// <param name="questionTemplateCode">اگر افزودن است مقدار ارسالی همیشه نال هست اگر ویرایش است مقدار ارسالی نال نیست</param>
        public bool IsQuestionExist(int? questionTemplateCode, int questionTypeCode, string questionDescription)
        {
            // On add, the null code makes the first test true for every row. Any template with the
            // same type and description then counts as a duplicate. On edit with code 7, template
            // 7 itself is skipped, so only other rows clash.
            return _context.Rec_QuestionTemplates.Any(p => p.QuestionTemplateCode != questionTemplateCode && p.QuestionTypeCode == questionTypeCode && p.QuestionDescription == questionDescription);
        }


        public List<QuestionTemplate> GetDefaultQuestionsForJob(string positionCode)
        {
            // A template qualifies if it is marked default or linked to this position. Filtering
            // on templates returns each matching template once, even if it meets both tests.
            return _context.Rec_QuestionTemplates.Where(p => p.IsDefaultForNewJob == true || p.QuestionTemplatePositions.Any(x => x.PositionCode == positionCode)).ToList();
        }
        public int AddRangeQuestionTemplatePositions(IList<QuestionTemplatePositions> entities)
        {
            this._context.Rec_QuestionTemplatePositions.AddRange(entities);
            // Saves at once, unlike the other write methods here, so any other pending changes on
            // the context are committed too; returns the number of rows written.
            return this._context.SaveChanges();
        }
        public void EditClosedQuestion(QuestionTemplate entity, ClosedAnswer entityClosedAnswer)
        {
            var old = _context.Rec_QuestionTemplates.Include(p => p.QuestionTemplatePositions).SingleOrDefault(p => p.QuestionTemplateCode == entity.QuestionTemplateCode);
            entity.Audit.CreationDate = old.Audit.CreationDate;
            entity.Audit.CreatedBy = old.Audit.CreatedBy;
            _context.Entry(old).CurrentValues.SetValues(entity);
            _context.Entry(old.Audit).CurrentValues.SetValues(entity.Audit);
            // Upsert by key: an unknown ClosedAnswerCode adds the answer as new, a known one has
            // its values copied onto the tracked row.
            var ClosedAnswerEntity = _context.Rec_ClosedAnswers.Find(entityClosedAnswer.ClosedAnswerCode);
            if (ClosedAnswerEntity == null)
            {
                _context.Rec_ClosedAnswers.Add(entityClosedAnswer);
            }
            else
            {
                _context.Entry(ClosedAnswerEntity).CurrentValues.SetValues(entityClosedAnswer);
            }
            _context.Rec_QuestionTemplatePositions.RemoveRange(old.QuestionTemplatePositions.ToList());
            _context.Rec_QuestionTemplatePositions.AddRange(entity.QuestionTemplatePositions);
        }
        public IQueryable<QuestionTemplate> GetNumRangeQuestion(int id)
        {
            // Template, numeric answers, positions and job usages are fetched in one query when
            // the result is enumerated.
            return _context.Rec_QuestionTemplates.Include(p => p.NumRangeAnswers).Include(p => p.QuestionTemplatePositions).Include(p => p.RecruitJobQuestions).Where(p => p.QuestionTemplateCode == id).AsQueryable();
        }
        public void EditNumRangeQuestion(QuestionTemplate questionTemplateEntity, NumRangeAnswer numRangeAnswerEntity)
        {
            var old = _context.Rec_QuestionTemplates.Include(p => p.QuestionTemplatePositions).SingleOrDefault(p => p.QuestionTemplateCode == questionTemplateEntity.QuestionTemplateCode);

            questionTemplateEntity.Audit.CreationDate = old.Audit.CreationDate;
            questionTemplateEntity.Audit.CreatedBy = old.Audit.CreatedBy;
            _context.Entry(old).CurrentValues.SetValues(questionTemplateEntity);
            _context.Entry(old.Audit).CurrentValues.SetValues(questionTemplateEntity.Audit);
            // Same upsert rule as the closed answer, keyed on NumRangeAnswerCode.
            var NumRangeAnswerEntity = _context.NumRangeAnswers.Find(numRangeAnswerEntity.NumRangeAnswerCode);
            if (NumRangeAnswerEntity == null)
            {
                _context.NumRangeAnswers.Add(numRangeAnswerEntity);
            }
            else
            {
                _context.Entry(NumRangeAnswerEntity).CurrentValues.SetValues(numRangeAnswerEntity);
            }


            _context.Rec_QuestionTemplatePositions.RemoveRange(old.QuestionTemplatePositions.ToList());
            _context.Rec_QuestionTemplatePositions.AddRange(questionTemplateEntity.QuestionTemplatePositions);
        }
        public void EditDateRangeQuestion(QuestionTemplate questionTemplateEntity, DateRangeAnswer dateRangeAnswerEntity)
        {
            var old = _context.Rec_QuestionTemplates.Include(p => p.QuestionTemplatePositions).SingleOrDefault(p => p.QuestionTemplateCode == questionTemplateEntity.QuestionTemplateCode);

            questionTemplateEntity.Audit.CreationDate = old.Audit.CreationDate;
            questionTemplateEntity.Audit.CreatedBy = old.Audit.CreatedBy;
            _context.Entry(old).CurrentValues.SetValues(questionTemplateEntity);
            _context.Entry(old.Audit).CurrentValues.SetValues(questionTemplateEntity.Audit);
            // Same upsert rule, keyed on DateRangeAnswerCode.
            var DateRangeAnswerEntity = _context.Rec_DateRangeAnswers.Find(dateRangeAnswerEntity.DateRangeAnswerCode);
            if (DateRangeAnswerEntity == null)
            {
                _context.Rec_DateRangeAnswers.Add(dateRangeAnswerEntity);
            }
            else
            {
                _context.Entry(DateRangeAnswerEntity).CurrentValues.SetValues(dateRangeAnswerEntity);
            }


            _context.Rec_QuestionTemplatePositions.RemoveRange(old.QuestionTemplatePositions.ToList());
            _context.Rec_QuestionTemplatePositions.AddRange(questionTemplateEntity.QuestionTemplatePositions);
        }
        public void EditMultiChoiceQuestion(QuestionTemplate questionTemplateEntity, List<MultiChoiceAnswer> multiChoiceAnswerEntity)
        {
            // MultiChoiceAnswers is included here because, unlike the single-answer edits, all
            // stored choices are deleted and the incoming list inserted in their place.
            var old = _context.Rec_QuestionTemplates.Include(p => p.QuestionTemplatePositions).Include(p => p.MultiChoiceAnswers).SingleOrDefault(p => p.QuestionTemplateCode == questionTemplateEntity.QuestionTemplateCode);

            questionTemplateEntity.Audit.CreationDate = old.Audit.CreationDate;
            questionTemplateEntity.Audit.CreatedBy = old.Audit.CreatedBy;
            _context.Entry(old).CurrentValues.SetValues(questionTemplateEntity);
            _context.Entry(old.Audit).CurrentValues.SetValues(questionTemplateEntity.Audit);
            _context.Rec_MultiChoiceAnswers.RemoveRange(old.MultiChoiceAnswers.ToList());
            _context.Rec_MultiChoiceAnswers.AddRange(multiChoiceAnswerEntity);

            _context.Rec_QuestionTemplatePositions.RemoveRange(old.QuestionTemplatePositions.ToList());
            _context.Rec_QuestionTemplatePositions.AddRange(questionTemplateEntity.QuestionTemplatePositions);
        }
    }
}
