/*
 * A repository over RecruitmentContext that reads two boolean configuration values, exposes the
 * Employees set, and finds one security group by code. Dispose disposes the context passed to the
 * constructor and sets the field to null, so any later call on this instance fails.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using SharedKernel.Global.Entities;
using System;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
	public class CommonRepo : ICommonRepo
	{
		private RecruitmentContext _context;

		public CommonRepo(RecruitmentContext context)
		{
			_context = context;
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			if (_context == null)
			{
				return;
			}

			_context.Dispose();
			_context = null;
		}

		public bool GetIsAzureWorked()
		{
			// Convert.ToBoolean turns a null scalar into false. A text value must read as True or
			// False, or the conversion throws.
			return Convert.ToBoolean(_context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='AzureWorked'"));
		}

		public bool GetAddingJobOfferRequest()
		{
			return Convert.ToBoolean(_context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='AddingJobOfferRequest'"));
		}

		public IQueryable<Employee> GetEmployees()
		{
			return _context.Employees.AsQueryable();
		}

		public SecurityGroup GetSecurityGroup(int securityGroupCode)
		{
			// ToList loads all matching rows before FirstOrDefault, which returns null when no
			// group has the code.
			return _context.SecurityGroup.
				Where(g => g.SecurityGroupCode == securityGroupCode).
				ToList().
				FirstOrDefault();
		}
	}
}
