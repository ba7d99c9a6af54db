// Stand-in for the ERP framework's Dapper data layer (DALTATO.Dapper.DapperDataLayer), over Npgsql.
using System.Collections.Generic;
using Dapper;
using Npgsql;

namespace DALTATO.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql)
        {
            using var connection = new NpgsqlConnection(connectionString);
            return connection.Query<T>(sql);
        }
    }
}
