/*
 * Starts the application in-process for the integration tests and points every connection string,
 * the mail pickup folder and both storage roots at resources that are new for each run, named from
 * random GUIDs. Test classes in the api collection share one instance. They call endpoints through
 * Client and the HttpExtensions helpers, and they seed or read rows through Insert and Query, each
 * of which opens its own DI scope and context. Disposal first disposes the host, then clears the
 * Npgsql pools, then drops the database and deletes the temporary folder.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.Recruitment.ApplicationContext;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Recruitment.Tests
{
    // Hosts the real Program on a throwaway database that is dropped at the end of the run.
    public class ApiFixture : WebApplicationFactory<Program>
    {
        /// <summary>
        /// Eight lowercase hex characters keep the name unique per run. The name is spliced
        /// unquoted into DROP DATABASE in Dispose, so it must stay a plain lowercase identifier:
        /// PostgreSQL folds unquoted names to lower case.
        /// </summary>
        public string Database { get; } = "recruitment_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "recruitment-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The same string feeds all four connection names in ConfigureWebHost and the direct
        /// Npgsql reads in DataRulesTests.
        /// </summary>
        public string ConnectionString => $"Host=localhost;Database={Database};Username=recruitment;Password=recruitment";
        public string MailFolder => Path.Combine(DataFolder, "mail");

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Every name gets the one test database, so rows written by Insert, Query and the API
            // are all visible to each other.
            foreach (var name in new[] { "Recruitment", "Branch", "BranchLog", "ErpClient" })
                builder.UseSetting("ConnectionStrings:" + name, ConnectionString);
            // Mails land as files under MailFolder, where tests read them back. It sits inside
            // DataFolder, so Dispose removes it with everything else.
            builder.UseSetting("MailSettings:PickupDirectory", MailFolder);
            builder.UseSetting("StorageSettings:LocalRoot", Path.Combine(DataFolder, "files"));
            builder.UseSetting("StorageSettings:BlobRoot", Path.Combine(DataFolder, "blobs"));
        }

        /// <summary>
        /// Appends eight GUID characters, for example Unique("Group") gives "Group 1a2b3c4d", so
        /// rows from tests sharing the database do not clash on names.
        /// </summary>
        public static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Builds a new client on every call and sends the given user code, 1 unless a test passes
        /// another, in the UserCode header of each request.
        /// </summary>
        public HttpClient Client(int userCode = 1)
        {
            var client = CreateClient();
            client.DefaultRequestHeaders.Add("UserCode", userCode.ToString());
            return client;
        }

        // Inserts rows that other ERP modules own (positions, users, candidates...) straight into the database.
        public T[] Insert<T>(params T[] rows) where T : class
        {
            // The fresh scope and context save the rows at once, so later API calls, which use
            // their own contexts, see them. The passed objects come back with their generated keys
            // filled in by SaveChanges.
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<RecruitmentContext>();
            context.Set<T>().AddRange(rows);
            context.SaveChanges();
            return rows;
        }

        /// <summary>
        /// The context is disposed when this returns, so the delegate must materialize its result
        /// (Single, Find, Count, SaveChanges) rather than return a deferred query.
        /// </summary>
        public TResult Query<TResult>(Func<RecruitmentContext, TResult> query)
        {
            using var scope = Services.CreateScope();
            return query(scope.ServiceProvider.GetRequiredService<RecruitmentContext>());
        }

        protected override void Dispose(bool disposing)
        {
            // The host goes first so the app lets go of its connections. ClearAllPools closes
            // pooled ones, and WITH (FORCE) ends any still open, so the drop, run from the
            // postgres database, does not fail on active sessions.
            base.Dispose(disposing);
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection("Host=localhost;Database=postgres;Username=recruitment;Password=recruitment");
            connection.Open();
            using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS {Database} WITH (FORCE)", connection);
            command.ExecuteNonQuery();
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("api")] share one ApiFixture for the whole run, and xUnit
    /// does not run them in parallel with each other.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }

    public static class HttpExtensions
    {
        /// <summary>
        /// A non-2xx response fails the test with its status code and body. Otherwise the body is
        /// deserialized with web defaults, which map camelCase JSON to the DTO properties
        /// case-insensitively.
        /// </summary>
        public static async Task<T> Read<T>(this Task<HttpResponseMessage> request)
        {
            var response = await request;
            var body = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}: {body}");
            return System.Text.Json.JsonSerializer.Deserialize<T>(body, new System.Text.Json.JsonSerializerOptions(System.Text.Json.JsonSerializerDefaults.Web));
        }

        /// <summary>
        /// Expects exactly 400 and returns the raw body, which tests compare as a whole with
        /// resource messages such as RecruitmentCommonRes.NotExistdata.
        /// </summary>
        public static async Task<string> Refused(this Task<HttpResponseMessage> request)
        {
            var response = await request;
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }
    }
}
