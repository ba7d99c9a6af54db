/*
 * Links a recruit employee, through RecruitEmployeeCode, to one position given as a string
 * PositionCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeUndeclaredPosition
    {
        [Key]
        public int RecruitEmployeeUndeclaredPositionCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string PositionCode { get; set; }
    }
}
