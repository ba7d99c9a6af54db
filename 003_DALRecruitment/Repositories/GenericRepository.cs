/*
 * Generic create, read, update and delete access to any entity set of the injected context. Add,
 * Edit and Remove calls only stage changes in the context, and they are written when the context
 * saves. Edit is virtual so derived repositories, such as the audit one, can keep fields the
 * caller must not change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class GenericRepository<T> : IGenericRepository<T> where T : class
    {
        protected readonly RecruitmentContext context;

        public GenericRepository(RecruitmentContext context)
        {
            this.context = context;
        }

        public void Add(T entity)
        {
            context.Set<T>().Add(entity);
        }

        public virtual void Edit(int id, T entity)
        {
            // Fetches the tracked instance by key; Find returns it from the change tracker if it
            // is already loaded.
            var existingEntity = GetById(id);
            // Scalar values are copied onto the tracked entity, so only columns whose values
            // differ are marked modified.
            context.Entry(existingEntity).CurrentValues.SetValues(entity);
        }

        public void AddRange(IEnumerable<T> entities)
        {
            context.Set<T>().AddRange(entities);
        }

        public IEnumerable<T> Find(Expression<Func<T, bool>> expression)
        {
            // Returns a deferred query typed as IEnumerable; the filter runs in the database when
            // enumerated.
            return context.Set<T>().Where(expression);
        }

        public IEnumerable<T> GetAll()
        {
            return context.Set<T>().ToList();
        }

        public IQueryable<T> GetAllQueryable()
        {
            return context.Set<T>().AsQueryable();
        }

        public T? GetById(int id)
        {
            return context.Set<T>().Find(id);
        }

        public void Remove(T entity)
        {
            context.Set<T>().Remove(entity);
        }

        public void RemoveRange(IEnumerable<T> entities)
        {
            context.Set<T>().RemoveRange(entities);
        }
    }
}
