/*
 * Holds process-wide settings in static read-write properties: a client code, a branch id, a file
 * format code string, and folder paths for recruitment uploads and email files. Because they are
 * static, every caller in the process shares one copy of each value. The ints start at 0 and the
 * strings at null until something assigns them.
 */
namespace DAL.Recruitment.ApplicationContext
{
    public static class AppConfiguration
    {
        public static int ClientCode { get; set; }
        public static int BranchId { get; set; }
        /// <summary>
        /// Kept as a string rather than a number, so callers read it as text.
        /// </summary>
        public static string StringRecruitFileFormatCode { get; set; }
        public static string RecruitmentFolderRecruitJob { get; set; }
        public static string RecruitmentFolderRecruitRequiredFiles { get; set; }
        public static string RecruitmentFolderInterviewResult { get; set; }
        public static string EmailFilesFolder { get; set; }
        public static string EmailFilesInterviewResultFolder { get; set; }
        public static string EmailFilesRecruitmentEvaluationFolder { get; set; }
        public static string EmailFilesRecruitmentUserInterviewFolder { get; set; }
        public static string EmailFilesHireCandidatesFolder { get; set; }
        public static string EmailFilesCompleteHiringDataFolder { get; set; }
    }
}
