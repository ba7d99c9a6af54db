/*
 * Defines one question attached to a recruit job and built from a QuestionTemplate, with an
 * optional kind and grade plus mandatory and answer-changed flags. Answer options hang off four
 * collections, one for each answer shape. The multi-choice and number-range option types point
 * back through RecruitJobQuestionCode.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobQuestion
    {
        [Key]
        public int RecruitJobQuestionCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int? QuestionKind { get; set; }
        public int? QuestionGrade { get; set; }
        public bool IsMandatoryQuestion { get; set; }
        public bool IsAnswerChanged { get; set; }
        public QuestionTemplate QuestionTemplateNavigation { get; set; }
        /// <summary>
        /// All four collections start as empty HashSets, so options can be added to a new question
        /// without a null check.
        /// </summary>
        public ICollection<RecruitClosedAnswer> RecruitClosedAnswers { get; set; } = new HashSet<RecruitClosedAnswer>();
        public ICollection<RecruitNumRangeAnswer> RecruitNumRangeAnswers { get; set; } = new HashSet<RecruitNumRangeAnswer>();
        public ICollection<RecruitDateRangeAnswer> RecruitDateRangeAnswers { get; set; } = new HashSet<RecruitDateRangeAnswer>();
        public ICollection<RecruitMultiChoiceAnswer> RecruitMultiChoiceAnswers { get; set; } = new HashSet<RecruitMultiChoiceAnswer>();
    }
}
