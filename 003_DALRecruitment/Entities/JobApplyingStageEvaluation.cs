/*
 * Stores one parameter value for a stage round. JobApplyingStageDetailCode picks the round and
 * EvaluationInterviewStageCode picks the parameter-stage pair. The value is a string for every
 * parameter type.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobApplyingStageEvaluation
    {
        [Key]
        public int JobApplyingStageEvaluationCode { get; set; }
        public int JobApplyingStageDetailCode { get; set; }
        public int EvaluationInterviewStageCode { get; set; }
        public string ParameterValue { get; set; }
    }
}
