/*
 * Reusable question with English and Arabic text, a type and kind, an optional grade, active and
 * default-for-new-job flags, and audit data through IAudit. Its answers sit in four child
 * collections, one per answer shape (multi-choice, closed, numeric range, date range), each linked
 * back by QuestionTemplateCode. QuestionTemplatePositions ties it to positions, and
 * RecruitJobQuestions ties it to jobs.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class QuestionTemplate : IAudit
    {
        [Key]
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public int QuestionKind { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public int? QuestionGrade { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefaultForNewJob { get; set; }
        public int? SystemMenuCode { get; set; }
        public Audit Audit { get; set; }
        public QuestionType QuestionTypeNavigation { get; set; }
        /// <summary>
        /// Every collection starts as an empty HashSet, so a new template can take answers or links
        /// without null checks.
        /// </summary>
        public ICollection<MultiChoiceAnswer> MultiChoiceAnswers { get; set; } = new HashSet<MultiChoiceAnswer>();
        public ICollection<ClosedAnswer> ClosedAnswers { get; set; } = new HashSet<ClosedAnswer>();
        public ICollection<NumRangeAnswer> NumRangeAnswers { get; set; } = new HashSet<NumRangeAnswer>();
        public ICollection<DateRangeAnswer> DateRangeAnswers { get; set; } = new HashSet<DateRangeAnswer>();
        public ICollection<QuestionTemplatePositions> QuestionTemplatePositions { get; set; } = new HashSet<QuestionTemplatePositions>();
        public ICollection<RecruitJobQuestion> RecruitJobQuestions { get; set; } = new HashSet<RecruitJobQuestion>();
    }
}
