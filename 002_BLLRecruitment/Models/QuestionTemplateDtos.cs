/*
 * Property-only classes for question templates, their typed answer definitions, the per-job copies
 * of those questions and candidates' answers; none has logic. A QuestionTemplateDto carries one
 * list per answer kind (closed, number range, date range, multiple choice) plus the positions and
 * job questions it is tied to, all starting empty. Four subclasses add the same answer data as
 * flat fields or a second list, and RecruitJobQuestionDto mirrors the template with its own
 * Recruit answer lists keyed by RecruitJobQuestionCode.
 */
using System;
using System.Collections.Generic;
using SharedKernel.Global.Dto;

namespace Models.Recruitment
{
    public class QuestionTypeListDto
    {
        public int QuestionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    /// <summary>
    /// Adds two nullable filters to the shared quick-search fields, so a search can leave either
    /// unset.
    /// </summary>
    public class QuestionTemplateSearchDto : QuickSearchDto
    {
        public int? SystemMenuCode { get; set; }
        public int? QuestionTypeCode { get; set; }
    }

    public class QuestionTemplateGridDto
    {
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        /// <summary>
        /// QuestionKind is a plain int here but nullable on RecruitJobQuestionDto, so copying from
        /// that class needs a value for null.
        /// </summary>
        public int QuestionKind { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public int? QuestionGrade { get; set; }
        public string QuestionTypeName { get; set; }
        public bool IsDefaultForNewJob { get; set; }
        public bool IsActive { get; set; }
    }

    public class QuestionTemplateDto
    {
        /// <summary>
        /// Nullable key, so a template can carry no code; the answer and position classes point
        /// back through a non-nullable QuestionTemplateCode.
        /// </summary>
        public int? QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public int QuestionKind { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public int? QuestionGrade { get; set; }
        public bool IsDefaultForNewJob { get; set; }
        public bool IsActive { get; set; }
        public int? SystemMenuCode { get; set; }
        public bool IsQuestionUsed { get; set; }
        public bool IsMandatoryQuestion { get; set; }
        public CreateModifyDto Audit { get; set; }
        /// <summary>
        /// All six lists start empty, so callers can add to any of them without a null check.
        /// </summary>
        public List<QuestionTemplatePositionsDto> Rec_QuestionTemplatePositions { get; set; } = new List<QuestionTemplatePositionsDto>();
        public List<ClosedAnswerDto> ClosedAnswers { get; set; } = new List<ClosedAnswerDto>();
        public List<NumRangeAnswerDto> NumRangeAnswers { get; set; } = new List<NumRangeAnswerDto>();
        public List<DateRangeAnswerDto> DateRangeAnswers { get; set; } = new List<DateRangeAnswerDto>();
        /// <summary>
        /// LstMultiChoiceAnswerModel is a separate list from
        /// MultiChoiceQuestionTemplateDto.MultiChoiceAnswers even though both hold
        /// MultiChoiceAnswerDto; filling one leaves the other unchanged.
        /// </summary>
        public List<MultiChoiceAnswerDto> LstMultiChoiceAnswerModel { get; set; } = new List<MultiChoiceAnswerDto>();
        public List<RecruitJobQuestionDto> RecruitJobQuestions { get; set; } = new List<RecruitJobQuestionDto>();
    }

    public class QuestionTemplatePositionsDto
    {
        public int QuestionTemplatePositionCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string PositionCode { get; set; }
    }

    public class ClosedAnswerDto
    {
        public int ClosedAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        /// <summary>
        /// AnswerValue is a non-nullable bool, so an unset closed answer reads false.
        /// </summary>
        public bool AnswerValue { get; set; }
    }

    public class NumRangeAnswerDto
    {
        public int NumRangeAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        /// <summary>
        /// Both bounds are non-nullable decimals here, while NumRangeQuestionTemplateDto holds them
        /// as decimal?, so a copy from that class needs a value for each null bound.
        /// </summary>
        public decimal FromNumber { get; set; }
        public decimal ToNumber { get; set; }
    }

    public class DateRangeAnswerDto
    {
        public int DateRangeAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        /// <summary>
        /// Either bound can be null, so a range may carry only one bound or none.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class MultiChoiceAnswerDto
    {
        public int MultiChoiceAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string AnswerDescription { get; set; }
        public string AnswerDescription_Arabic { get; set; }
        public bool IsTrue { get; set; }
    }

    /// <summary>
    /// Adds a flat closed answer on top of the inherited ClosedAnswers list; an instance carries
    /// both, and nothing here keeps them in step.
    /// </summary>
    public class ClosedQuestionTemplateDto : QuestionTemplateDto
    {
        public int ClosedAnswerCode { get; set; }
        public bool AnswerValue { get; set; }
    }

    public class NumRangeQuestionTemplateDto : QuestionTemplateDto
    {
        public int NumRangeAnswerCode { get; set; }
        /// <summary>
        /// Nullable bounds, unlike the non-nullable ones on NumRangeAnswerDto, so a template of
        /// this kind can exist without a range.
        /// </summary>
        public decimal? FromNumber { get; set; }
        public decimal? ToNumber { get; set; }
    }

    public class DateRangeQuestionTemplateDto : QuestionTemplateDto
    {
        public int DateRangeAnswerCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class MultiChoiceQuestionTemplateDto : QuestionTemplateDto
    {
        public List<MultiChoiceAnswerDto> MultiChoiceAnswers { get; set; } = new List<MultiChoiceAnswerDto>();
    }

    public class RecruitJobQuestionDto
    {
        public int RecruitJobQuestionCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        /// <summary>
        /// Kind and grade are nullable here, unlike on QuestionTemplateDto, and QuestionGradeString
        /// is a separate string with no link to QuestionGrade in this class.
        /// </summary>
        public int? QuestionKind { get; set; }
        public int? QuestionGrade { get; set; }
        public string QuestionGradeString { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public string QuestionTypeName { get; set; }
        public bool IsMandatoryQuestion { get; set; }
        public bool IsAnswerChanged { get; set; }
        /// <summary>
        /// Holds a full template object next to copies of its fields, so the two can differ after
        /// either is changed.
        /// </summary>
        public QuestionTemplateDto QuestionTemplate { get; set; }
        /// <summary>
        /// These four lists parallel the template's answer lists but link through
        /// RecruitJobQuestionCode instead of QuestionTemplateCode; all start empty.
        /// </summary>
        public List<RecruitClosedAnswerDto> RecruitClosedAnswers { get; set; } = new List<RecruitClosedAnswerDto>();
        public List<RecruitNumRangeAnswerDto> RecruitNumRangeAnswers { get; set; } = new List<RecruitNumRangeAnswerDto>();
        public List<RecruitDateRangeAnswerDto> RecruitDateRangeAnswers { get; set; } = new List<RecruitDateRangeAnswerDto>();
        public List<RecruitMultiChoiceAnswerDto> RecruitMultiChoiceAnswers { get; set; } = new List<RecruitMultiChoiceAnswerDto>();
    }

    /// <summary>
    /// A slimmer view of a job question: no job code, answer lists or change flag, with
    /// QuestionKind as a plain int.
    /// </summary>
    public class RecruitJobQuestionWithNavDto
    {
        public int RecruitJobQuestionCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public int QuestionKind { get; set; }
        public int? QuestionGrade { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public string QuestionTypeName { get; set; }
        public bool IsMandatoryQuestion { get; set; }
        public QuestionTemplateDto QuestionTemplate { get; set; }
    }

    public class RecruitJobAnswerDto
    {
        public int RecruitJobAnswerCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        /// <summary>
        /// Only the template code is nullable, so an answer can point at a job question without
        /// naming a template.
        /// </summary>
        public int? QuestionTemplateCode { get; set; }
        public int ForeignerUserCode { get; set; }
        /// <summary>
        /// The answer is a string whatever the question type, with grade and IsTrue held beside it.
        /// </summary>
        public string AnswerValue { get; set; }
        public int? AnswerGrade { get; set; }
        public bool IsTrue { get; set; }
    }

    public class RecruitClosedAnswerDto
    {
        public int RecruitClosedAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public bool AnswerValue { get; set; }
    }

    public class RecruitNumRangeAnswerDto
    {
        public int RecruitNumRangeAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public decimal FromNumber { get; set; }
        public decimal ToNumber { get; set; }
    }

    public class RecruitDateRangeAnswerDto
    {
        public int RecruitDateRangeAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class RecruitMultiChoiceAnswerDto
    {
        public int RecruitMultiChoiceAnswerCode { get; set; }
        public int RecruitJobQuestionCode { get; set; }
        public string AnswerDescription { get; set; }
        public string AnswerDescription_Arabic { get; set; }
        public bool IsTrue { get; set; }
    }
}
