/*
 * Join row linking a QuestionTemplate to a Position through its string PositionCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class QuestionTemplatePositions
    {
        [Key]
        public int QuestionTemplatePositionCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string PositionCode { get; set; }
    }
}
