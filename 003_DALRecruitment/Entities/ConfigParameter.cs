/*
 * Key-value configuration row. ConfigKey and ConfigValue are both plain strings, so callers parse
 * any typed value themselves.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ConfigParameter
    {
        [Key]
        public int ConfigParameterCode { get; set; }
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }
}
