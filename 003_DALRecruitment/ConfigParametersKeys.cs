/*
 * Holds fixed strings for the data layer: a SELECT template whose single {0} placeholder receives
 * a config key, and a stored procedure name.
 */
namespace DAL.Recruitment
{
    public static class ConfigParametersKeys
    {
        public static string QueryGetConfigParameterValueByKey
        {
            get
            {
                return "SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='{0}'";
            }
        }

        public static string Rec_ManagerScheduleinterviews
        {
            get
            {
                return "Rec_ManagerScheduleInterviews";
            }
        }
    }
}
