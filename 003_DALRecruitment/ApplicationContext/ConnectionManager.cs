/*
 * Holds four connection strings in static properties shared by the whole process; each is null
 * until assigned.
 */
namespace DAL.Recruitment.ApplicationContext
{
    public static class ConnectionManager
    {
        public static string RecruitmentConnectionString { get; set; }
        public static string BranchConnectionString { get; set; }
        public static string BranchLogConnectionString { get; set; }
        public static string ErpClientConnectionString { get; set; }
    }
}
