/*
 * A static set of fixed English message strings for recruitment validation and error replies; each
 * property is expression-bodied and returns the same literal on every read, with no localisation
 * lookup.
 */
namespace Models.Recruitment.Resource
{
    /// <summary>
    /// Being static with get-only properties, the messages can't be reassigned at run time;
    /// changing one means editing its literal.
    /// </summary>
    public static class RecruitmentCommonRes
    {
        public static string NotExistdata => "No data found.";
        public static string NameAlreadyExist => "This name already exists.";
        public static string Arabic_NameAlreadyExist => "This Arabic name already exists.";
        public static string OrderNoAlreadyExist => "This order number already exists in the group.";
        public static string MsgCompanyDomainRelatedToJobs => "This business area is used by candidates' experience and cannot be removed.";
        public static string MsgJobCategoryRelatedToJobs => "This job category is used by jobs and cannot be removed.";
        public static string MsgRejectHiringRelatedToHiringDetails => "This rejection reason is used by hiring details and cannot be removed.";
        public static string MsgDeleteJobError => "This job has candidates and cannot be removed.";
        public static string MsgQuestionDescriptionExist => "A question with this description already exists.";
        public static string MsgInvalidUserNameOrEmail => "Invalid user name or email.";
        public static string MsgErrorWhileSendEmail => "An error occurred while sending the email.";
        public static string ThisPositionStillActive => "This position still has an active job.";
    }
}
