/*
 * Declares generic read-write access for a reference type: the reads of IGenericReadRepository
 * except the string-id lookup, plus single and range add and remove, and an edit keyed by int id.
 * It does not extend IGenericReadRepository, so neither can stand in for the other.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
     public interface IGenericRepository<T> where T : class
    {
        T GetById(int id);
        IEnumerable<T> GetAll();
        IQueryable<T> GetAllQueryable();
        IEnumerable<T> Find(System.Linq.Expressions.Expression<Func<T, bool>> expression);
        void Add(T entity);
        void Edit(int id, T entity);
        void AddRange(IEnumerable<T> entities);
        void Remove(T entity);
        void RemoveRange(IEnumerable<T> entities);
    }
}
