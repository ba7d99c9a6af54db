/*
 * One choice of an EvaluationParameter, linked by EvaluationParameterCode, with a description and
 * an IsTrue flag.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class EvaluationParameterChoice
    {
        [Key]
        public int EvaluationParameterChoiceCode { get; set; }
        public int EvaluationParameterCode { get; set; }
        public string Description { get; set; }
        public bool IsTrue { get; set; }
    }
}
