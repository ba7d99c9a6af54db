/*
 * Pairs an EvaluationParameter with a personal interview stage. JobApplyingStageEvaluation refers
 * to each pair through EvaluationInterviewStageCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class EvaluationInterviewStage
    {
        [Key]
        public int EvaluationInterviewStageCode { get; set; }
        public int EvaluationParameterCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public EvaluationParameter EvaluationParameterNavigation { get; set; }
    }
}
