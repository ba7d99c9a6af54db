/*
 * A repository for terms and conditions over RecruitmentContext. It adds entries, finds the
 * recruitment entry, and updates a stored entry while keeping its creation fields. It can also
 * clear every foreign user's approval flag. These methods only change tracked entities and never
 * call SaveChanges, so the caller must save the context.
 */
namespace DAL.Recruitment.Repositories
{
	using System;
	using System.Linq;
	using DAL.Recruitment.ApplicationContext;
	using Microsoft.EntityFrameworkCore;
	using DAL.Recruitment.Entities;
	using DAL.Recruitment.IRepositories;
	using SharedKernel.Recruitment;
	using SharedKernel.Global.Entities;
	using System.Linq.Expressions;
	using SharedKernel.Global.Dto;
	using SharedKernel.Global.Dto.EmailDto;
	using SharedKernel.Recruitment.Dto;
	using DAL.Recruitment.Models;
	using DALTATO.ArchitectureBase.IRepositories;

	public class TermAndConditionRepository : ITermAndConditionRepository<TermAndCondition>, IDisposable
	{
		private RecruitmentContext _context;

		public TermAndConditionRepository(RecruitmentContext context)
		{
			_context = context;
		}

		public void Add(TermAndCondition entity)
		{
			_context.TermsAndConditions.Add(entity);
		}

		public TermAndCondition GetRecruitmentTermAndCondition()
		{
			// Returns the first entry flagged IsRecruitment, or null when there is none.
			return _context.TermsAndConditions.Where(p => p.IsRecruitment).FirstOrDefault();
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Edit(TermAndCondition entity)
		{
			// Single throws when no stored row, or more than one, has the id. The creation date
			// and creator are copied from the stored row so SetValues keeps them. All other scalar
			// values from entity replace the tracked ones.
			var oldEntity = _context.TermsAndConditions.Single(c => c.TermsAndConditionsId == entity.TermsAndConditionsId);
			entity.CreationDate = oldEntity.CreationDate;
			entity.CreatedBy = oldEntity.CreatedBy;
			_context.Entry(oldEntity).CurrentValues.SetValues(entity);
		}

		public void Remove(TermAndCondition entity)
		{
			throw new NotImplementedException();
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
		public void SetAllApproveTermsAndConditionsToFalse()
		{
			// ToList loads every foreign user into memory and clears the flag on each tracked
			// entity. The change reaches the database only when the context is saved.
			_context.ForeignerUsers.ToList().ForEach(user =>
			{
				user.ApproveTermsAndConditions = false;
			});
		}
	}
}
