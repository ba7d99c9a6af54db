/*
 * A repository for security users over RecruitmentContext. It exposes the user set as a query,
 * fetches one user by code, and marks an entity as modified. It also builds lightweight user lists
 * whose name follows the current language and whose email falls back to the linked employee's. Add
 * and Remove throw NotImplementedException. Edit only sets tracking state, so saving is left to
 * whoever owns the context. Dispose disposes the context and sets the field to null.
 */
namespace DAL.Recruitment.Repositories
{
	using System;
	using System.Collections.Generic;
	using DAL.Recruitment.ApplicationContext;
	using DAL.Recruitment.Entities;
	using DAL.Recruitment.IRepositories;
	using Microsoft.EntityFrameworkCore;
	using SharedKernel.Global.Entities;
	using SharedKernel.Recruitment;
	using System.Linq;
	using System.Linq.Expressions;
	using DALTATO.ArchitectureBase.IRepositories;

	public class SecurityUserRepository : ISecurityUserRepository<SecurityUser>, IDisposable
	{
		private RecruitmentContext _context;

		public SecurityUserRepository(RecruitmentContext context)
		{
			_context = context;
		}

		public void Add(SecurityUser entity)
		{
			throw new NotImplementedException();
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

		public IQueryable<SecurityUser> GetAllQueryable()
		{
			return _context.SecurityUser.AsQueryable();
		}

		/// <summary>
		/// Returns null when no user has the code.
		/// </summary>
		public SecurityUser GetById(int userCode)
		{
			return _context.SecurityUser.Where(s => s.SecurityUserCode == userCode).FirstOrDefault();
		}

		public void Edit(SecurityUser entity)
		{
			// Marking the entry Modified flags every column for update when the context is saved,
			// so any property left unset on entity overwrites the stored value.
			_context.Entry(entity).State = EntityState.Modified;
		}

		public List<SecurityUser> GetUsersByIds(List<int> ids)
		{
			// Returns only active users whose code is in ids. Each result carries just its code,
			// name, email and notification flag, and other properties keep their defaults. When
			// Email is null, EMail is taken from the first employee with the same EmployeeCode.
			var query = _context.SecurityUser.Where(x => x.IsActive && ids.Contains(x.SecurityUserCode)).
	   Select(p => new SecurityUser
	   {
		   SecurityUserCode = p.SecurityUserCode,
		   Name = (HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name),
		   Email = p.Email ?? _context.Employees.FirstOrDefault(x => x.EmployeeCode == p.EmployeeCode).EMail,
		   RecieveEmailNotifications = p.RecieveEmailNotifications
	   });

			return query.ToList();
		}

		public List<SecurityUser> GetUsersByGeneralType(byte generalTypeCode)
		{
			// User codes for the general type are read in a separate query and then used as a
			// Contains filter. Unlike GetUsersByIds, inactive users are not excluded.
			List<int> userCodes = _context.SecUserGeneralType.Where(p => p.GeneralTypeCode == generalTypeCode).Select(p => p.SecurityUserCode).ToList();
			var query = (from x in _context.SecurityUser
						 where userCodes.Contains(x.SecurityUserCode)
						 select new SecurityUser
						 {
							 SecurityUserCode = x.SecurityUserCode,
							 Name = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? x.Arabic_Name : x.Name,
							 Email = x.Email ?? _context.Employees.FirstOrDefault(employee => employee.EmployeeCode == x.EmployeeCode).EMail,
							 RecieveEmailNotifications = x.RecieveEmailNotifications
						 }).ToList();

			return query;
		}

		public void Remove(SecurityUser entity)
		{
			throw new NotImplementedException();
		}
	}
}
