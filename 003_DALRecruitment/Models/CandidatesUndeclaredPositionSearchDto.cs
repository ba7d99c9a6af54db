/*
 * Adds position, employee and job codes to QuickSearchDto for searching candidates.
 */
namespace DAL.Recruitment.Models
{
	using SharedKernel.Global.Dto;

	public class CandidatesUndeclaredPositionSearchDto : QuickSearchDto
	{
		public string PositionCode { get; set; }
		public int RecruitEmployeeCode { set; get; }
		public int RecruitJobCode { set; get; }
	}
}
