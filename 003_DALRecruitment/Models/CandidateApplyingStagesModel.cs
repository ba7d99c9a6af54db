/*
 * A flat row for one candidate's application at a stage. It holds the codes linking user, job and
 * application, the candidate's contact and location names, and the invitation, manager and
 * interview-stage fields.
 */
namespace DAL.Recruitment.Models
{
	public class CandidateApplyingStagesModel
	{
		public int JobApplyingStageCode { get; set; }
		public int ForeignerUserCode { get; set; }
		public int RecruitJobCode { get; set; }
		public int ApplyForJobCode { get; set; }
		public string CandidateNmae { get; set; }
		public string CandidateAddress { get; set; }
		public string CandidatePhone { get; set; }
		public int GenderCode { get; set; }
		public string CountryName { get; set; }
		public string CityName { get; set; }
		public string JobPositionName { get; set; }
		public bool SendInvitation { get; set; }
		/// <summary>
		/// TestResult is a nullable byte, so a candidate can have no recorded result.
		/// </summary>
		public byte? TestResult { get; set; }
		public bool SendToManger { get; set; }
		public int PersonalInterviewStageCode { set; get; }
		public string PersonalInterviewStageName { get; set; }
		public string CandidateOpinion { get; set; }
	}
}
