/*
 * Lookup of parameter types with English and Arabic names, matching
 * EvaluationParameter.ParameterTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ParameterType
    {
        [Key]
        public int ParameterTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
