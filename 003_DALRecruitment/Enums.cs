/*
 * Holds the recruitment enums: email template codes, and the status values for evaluation,
 * interview results and passed stages.
 */
namespace DAL.Recruitment
{
    public enum EmailTemplateCodes
    {
        CandidateEvaluationAccepted = 331,
        CandidateEvaluationRejected = 332,
        CongratulationMessage = 333,
        RegretsMessage = 334,
        RecruitmentUserInterview = 335,
        UserCandidateRecruitment = 336,
        Rec_NotificationScheduleInterviews = 337,
        /// <summary>
        /// This alias has the same value, 337, and differs only in case, so either spelling
        /// converts to the same template code.
        /// </summary>
        Rec_NotificationScheduleinterviews = Rec_NotificationScheduleInterviews,
        Rec_NotificationOfSelectionFromCompleteHiringData = 338,
        Rec_NotificationOfSelectionforhiringProcedures = 339
    }

    public enum EvaluationStatus
    {
        NotEvaluated = 0,
        Accept = 1
    }

    public enum InterviewResultStatus
    {
        NoResult = 0,
        Accepted = 1,
        Rejected = 2
    }

    public enum PassedStages
    {
        /// <summary>
        /// The values start at 1, so default(PassedStages) is 0, which matches no named member.
        /// </summary>
        Passed = 1,
        NotPassed = 2
    }
}
