/*
 * Fetches one configuration value by running a scalar SQL query built from a key-specific
 * template.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;

namespace DAL.Recruitment.Repositories
{
    public class ConfigParametersRepo : IConfigParametersRepo
    {
        private RecruitmentContext _context;

        public ConfigParametersRepo(RecruitmentContext context)
        {
            _context = context;
        }


        public object GetConfigParameterValueByKey(string key)
        {
            // Single quotes in the key are doubled so it can sit inside a quoted SQL literal.
            return _context.GetSqlQueryScalar(string.Format(ConfigParametersKeys.QueryGetConfigParameterValueByKey, key?.Replace("'", "''")));
        }


    }
}
