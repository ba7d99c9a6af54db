/*
 * A candidate-stage search filter that extends QuickSearchDto with optional job, interview stage,
 * result status and user codes.
 */
namespace DAL.Recruitment.Models
{
	using SharedKernel.Global.Dto;

	public class CandidateApplyingStagesSearchDto : QuickSearchDto
	{
		public int? SrchRecruitJobCode { get; set; }
		public int? SrchPersonalInterviewStagesCode { get; set; }
		public int? SrchResultStatus { get; set; }
		public int? SrchUserCode { get; set; }
		/// <summary>
		/// StrUserCode holds a user code as text, next to the numeric SrchUserCode.
		/// </summary>
		public string StrUserCode { get; set; }
		public int? SrchForeignerUserCode { get; set; }
		/// <summary>
		/// A plain bool, so it defaults to false instead of being left unset.
		/// </summary>
		public bool SrchInvetationSent { set; get; }
	}
}
