/*
 * Holds the data for one branch: its names, the database and server names it points at, license
 * counts stored as strings, and display flags. It has no behavior of its own.
 */
namespace DAL.Recruitment.Models
{
	public class BranchModel
	{
		/// <summary>
		/// BranchId and BranchCode are nullable, so they can be absent. RoomsCount and
		/// BranchGroupCode are plain ints, so they default to zero.
		/// </summary>
		public int? BranchId { set; get; }
		public string Name { set; get; }
		public string Arabic_Name { set; get; }
		public string DataBaseName { set; get; }
		public string ServerName { set; get; }
		public string LogDatabaseName { set; get; }
		public string DCenterFolderName { set; get; }
		public bool IsVisible { set; get; }
		public bool IsDefault { set; get; }
		public string EmployeesCountLicense { set; get; }
		public string UsersCountLicense { set; get; }
		public string ConcurrentUsersCountLicense { set; get; }
		public int? BranchCode { set; get; }
		public string PayrollDataBaseName { set; get; }
		public string PayrollServerName { set; get; }
		public string BranchColor { set; get; }
		public string InventoryBranchCountLicense { set; get; }
		public int RoomsCount { set; get; }
		public int BranchGroupCode { set; get; }
	}
}
