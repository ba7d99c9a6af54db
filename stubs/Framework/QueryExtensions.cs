// Stand-in for the ERP framework's query and context extensions (DALTATO.ExtensionMethods).
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DALTATO.ExtensionMethods
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? query.Where(predicate) : query;
        }
    }

    public static class DbContextExtensions
    {
        public static object GetSqlQueryScalar(this DbContext context, string sql)
        {
            var connection = context.Database.GetDbConnection();
            var wasClosed = connection.State != ConnectionState.Open;
            if (wasClosed)
                connection.Open();
            try
            {
                using var command = connection.CreateCommand();
                command.CommandText = sql;
                command.Transaction = context.Database.CurrentTransaction?.GetDbTransaction();
                var result = command.ExecuteScalar();
                return result is DBNull ? null : result;
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }
    }
}
