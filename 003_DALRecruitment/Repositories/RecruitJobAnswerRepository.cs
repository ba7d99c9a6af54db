/*
 * Reads a candidate's answers for a recruitment job and attaches question templates to job
 * questions, using a RecruitmentContext the repository owns and disposes. Answer queries filter on
 * both foreigner user code and job code; one loads full rows with job and template navigations,
 * the other keeps only grade and correctness. LoadQuestionTemplate fills in the object it is given
 * instead of returning one, and picks its source by IsAnswerChanged.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobAnswerRepository : IRecruitJobAnswerRepository<RecruitJobAnswer>
    {
        private RecruitmentContext _context;

        public RecruitJobAnswerRepository(RecruitmentContext context)
        {
            _context = context;
        }



        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the context only when called from Dispose(); a repeated call finds null and
        /// returns.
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
        /// ToList runs the query at once and gives an empty list, not null, when nothing matches.
        /// </summary>
        public List<RecruitJobAnswer> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode)
        {
            var lstRecruitJobAnswers = _context.RecruitJobAnswers
                                                .Include(p => p.RecruitJobNavigation)
                                                .Include(p => p.QuestionTemplateNavigation)
                                                .Where(p => p.ForeignerUserCode == foreignerUserCode &&
                                                p.RecruitJobCode == recruitJobCode)
                                                .ToList();
            return lstRecruitJobAnswers;
        }

        /// <summary>
        /// Parameter order is job code then user code, the reverse of GetLstRecruitJobAnswer, so
        /// callers must not swap them. Each returned answer carries only AnswerGrade and IsTrue.
        /// </summary>
        public List<RecruitJobAnswer> GetRecruitJobAnswersForUser(int recruitJobCode, int userCode)
        {

            return _context.RecruitJobAnswers.Where(p => p.ForeignerUserCode == userCode &&
                                                         p.RecruitJobCode == recruitJobCode)
                                            .Select(p => new RecruitJobAnswer
                                            {
                                                AnswerGrade = p.AnswerGrade,
                                                IsTrue = p.IsTrue
                                            })
                                            .ToList();


        }

        public void LoadQuestionTemplate(RecruitJobQuestion recruitJobQuestion)
        {

            if (recruitJobQuestion.IsAnswerChanged)
            {

                // When the answer changed, the template is reached through the stored question
                // row, with its multi-choice answers; that row must exist or storedQuestion is
                // null.
                var storedQuestion = _context.RecruitJobQuestions.Include(x => x.QuestionTemplateNavigation).ThenInclude(x => x.MultiChoiceAnswers)
                                     .Where(x => x.RecruitJobQuestionCode == recruitJobQuestion.RecruitJobQuestionCode).FirstOrDefault();
                recruitJobQuestion.QuestionTemplateNavigation = storedQuestion.QuestionTemplateNavigation;

                // QuestionKind is refreshed only on this branch; the other branch leaves it as it
                // was.
                recruitJobQuestion.QuestionKind = recruitJobQuestion.QuestionTemplateNavigation.QuestionKind;

            }
            else
            {
                // Uses the template code carried on the question itself; the navigation is set to
                // null when no template matches.
                var questionTemplate = _context.Rec_QuestionTemplates.Include(p => p.MultiChoiceAnswers)
                                               .Where(x => x.QuestionTemplateCode == recruitJobQuestion.QuestionTemplateCode).FirstOrDefault();

                recruitJobQuestion.QuestionTemplateNavigation = questionTemplate;
            }
        }


    }
}
