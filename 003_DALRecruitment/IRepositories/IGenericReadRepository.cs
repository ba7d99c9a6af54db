/*
 * Declares read-only generic access for any reference type: lookup by int or by string id, a full
 * listing, a composable IQueryable, and a Find that takes its predicate as an expression tree
 * rather than a compiled delegate.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IGenericReadRepository<T> where T : class
    {
        T GetById(int id);
        T GetById(string id);
        IEnumerable<T> GetAll();
        IQueryable<T> GetAllQueryable();
        IEnumerable<T> Find(System.Linq.Expressions.Expression<Func<T, bool>> expression);
    }
}
