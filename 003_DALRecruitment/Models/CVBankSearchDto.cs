/*
 * A CV bank search filter that adds optional location, status, job and work-site codes to the
 * shared QuickSearchDto fields.
 */
namespace DAL.Recruitment.Models
{
	using SharedKernel.Global.Dto;

	public class CVBankSearchDto : QuickSearchDto
	{
		public int? SrchNationalityCode { set; get; }
		public int? SrchCountryCode { set; get; }
		public int? SrchCityCode { set; get; }
		public int? SrchVisaStatusCode { set; get; }
		public int? SrchMaritalCode { set; get; }
		public int? SrchMilitaryCode { set; get; }
		/// <summary>
		/// SrchPositionCode is a string. The other filters are nullable ints that can be left null.
		/// </summary>
		public string SrchPositionCode { set; get; }
		public int? SrchJobCategoryCode { set; get; }
		public int? SrchWorkSiteCode { set; get; }
		public int? SrchJobRoleCode { set; get; }
	}
}
