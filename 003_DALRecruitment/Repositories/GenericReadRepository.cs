/*
 * Gives read-only access to any entity set of the injected context. Some methods return deferred
 * queries and others run at once. Lookups go by integer or string key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class GenericReadRepository<T> : IGenericReadRepository<T> where T : class
    {
        protected readonly RecruitmentContext context;

        public GenericReadRepository(RecruitmentContext context)
        {
            this.context = context;
        }

        public IEnumerable<T> Find(Expression<Func<T, bool>> expression)
        {
            // The result is typed as IEnumerable but stays a deferred query, so it runs when
            // enumerated, not here.
            return context.Set<T>().Where(expression);
        }

        public IEnumerable<T> GetAll()
        {
            // ToList runs the query now and loads the whole set.
            return context.Set<T>().ToList();
        }

        public T? GetById(int id)
        {
            return context.Set<T>().Find(id);
        }

        public T? GetById(string id)
        {
            // Find takes the key as an object, so this overload serves entities whose primary key
            // is a string.
            return context.Set<T>().Find(id);
        }

        public IQueryable<T> GetAllQueryable()
        {
            return context.Set<T>().AsQueryable();
        }
    }
}
