/*
 * Checks data-layer rules by calling UnitOfWork repositories directly, with no HTTP: an edit keeps
 * the creation audit fields, a recruit job that has applicants changes only its online status and
 * condition flag, config values are read by key, and a commit with LogData writes an audit row.
 * Each test builds its UnitOfWork inside ApiFixture.Query, so it works on that call's context and
 * Commit saves through it before the context is disposed. Results are then read back through a
 * second, separate context or connection.
 */
using System;
using System.Linq;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using Npgsql;
using SharedKernel.Global.Entities;
using Xunit;

namespace Recruitment.Tests
{
    [Collection("api")]
    public class DataRulesTests
    {
        private readonly ApiFixture _api;

        public DataRulesTests(ApiFixture api)
        {
            _api = api;
        }


        [Fact]
        public void AuditEditKeepsCreation()
        {
            // A fixed past date shows that the creation fields survived the edit rather than being
            // reset to now.
            var created = new DateTime(2020, 1, 2);
            var group = _api.Insert(new JobOfferParameterGroup { Name = ApiFixture.Unique("Group"), Arabic_Name = "مجموعة", Audit = new Audit { CreatedBy = 5, CreationDate = created } })[0];
            _api.Query(c =>
            {
                var unitOfWork = new UnitOfWork(c);
                // The new entity carries no CreatedBy or CreationDate. The assertion below expects
                // Edit to keep the stored 5 and the fixed date while taking ModifiedBy 6.
                unitOfWork.JobOfferParameterGroupRepository.Edit(group.JobOfferParameterGroupCode, new JobOfferParameterGroup { JobOfferParameterGroupCode = group.JobOfferParameterGroupCode, Name = "Edited", Arabic_Name = "معدل", Audit = new Audit { ModifiedBy = 6, ModificationDate = DateTime.Now } });
                return unitOfWork.Commit();
            });

            // A separate Query means a new context, so the values come from the database and not
            // from tracked objects.
            var read = _api.Query(c => c.JobOfferParameterGroups.Single(p => p.JobOfferParameterGroupCode == group.JobOfferParameterGroupCode));
            Assert.Equal("Edited", read.Name);
            Assert.Equal((5, created, 6), (read.Audit.CreatedBy, read.Audit.CreationDate, read.Audit.ModifiedBy));
        }

        [Fact]
        public void RecruitJobWithApplicantsOnlyChangesOnlineStatusAndConditions()
        {
            var position = _api.Insert(new Position { PositionCode = ApiFixture.Unique("P"), Name = "Accountant", Arabic_Name = "محاسب" })[0];
            var category = _api.Insert(new JobCategory { Name = ApiFixture.Unique("Finance"), Arabic_Name = "مالية", IsActive = true })[0];
            var site = _api.Insert(new WorkSite { Name = ApiFixture.Unique("Head office"), Arabic_Name = "المقر" })[0];
            var candidate = _api.Insert(new ForeignerUser { Name = ApiFixture.Unique("Candidate"), Email = "candidate@example.com" })[0];
            // The stored values are Status 1 and IsActive true; the edit below asks for 2 and
            // false.
            var job = _api.Insert(new RecruitJob { PositionCode = position.PositionCode, JobCategoryCode = category.JobCategoryCode, WorkSiteCode = site.WorkSiteCode, Status = 1, IsActive = true })[0];
            // One ApplyForJob row puts the job into the has-applicants case.
            _api.Insert(new ApplyForJob { RecruitJobCode = job.RecruitJobCode, ForeignerUserCode = candidate.ForeignerUserCode });

            _api.Query(c =>
            {
                var unitOfWork = new UnitOfWork(c);
                // The edit asks to change online status, the condition flag, status and activity.
                // Only the first two are expected to be applied.
                unitOfWork.RecruitJobRepository.Edit(job.RecruitJobCode, new RecruitJob { RecruitJobCode = job.RecruitJobCode, PositionCode = job.PositionCode, JobCategoryCode = job.JobCategoryCode, WorkSiteCode = job.WorkSiteCode, OnlineStatus = true, ShowConditionJob = true, Status = 2, IsActive = false });
                return unitOfWork.Commit();
            });

            var read = _api.Query(c => c.RecruitJobs.Single(p => p.RecruitJobCode == job.RecruitJobCode));
            Assert.True(read.OnlineStatus && read.ShowConditionJob);
            Assert.True(read.Status == 1 && read.IsActive);
        }

        [Fact]
        public void ConfigParameterIsReadByKey()
        {
            var key = ApiFixture.Unique("Key");
            _api.Insert(new ConfigParameter { ConfigKey = key, ConfigValue = "42" });
            // The key is unique per run, so exactly one row matches.
            Assert.Equal("42", _api.Query(c => new UnitOfWork(c).ConfigParameterRepository.GetConfigParameterValueByKey(key)));
            // A key with a quote appended matches no row and must give null rather than an error.
            Assert.Null(_api.Query(c => new UnitOfWork(c).ConfigParameterRepository.GetConfigParameterValueByKey(key + "'")));
        }

        [Fact]
        public void AuditedCommitWritesAuditRows()
        {
            // The fixed codes 9061 and 9062 let the raw SQL below find this test's audit rows.
            // They do not clash across runs because each run gets a new database.
            var user = _api.Insert(new SecurityUser { SecurityUserCode = 9061, UserName = "auditor", Name = "Auditor", Arabic_Name = "مدقق" })[0];
            var menu = _api.Insert(new SystemMenu { SystemMenuCode = 9062, Name = "Recruitment setup", Arabic_Name = "إعداد" })[0];
            var name = ApiFixture.Unique("Audited");
            _api.Query(c =>
            {
                // With LogData set from this user and menu, Commit is expected to write an
                // auditdata row for the added group.
                var unitOfWork = new UnitOfWork(c) { LogData = LogData.CreateLogData("127.0.0.1", user.SecurityUserCode, menu.SystemMenuCode, "win", true) };
                unitOfWork.JobOfferParameterGroupRepository.Add(new JobOfferParameterGroup { Name = name, Arabic_Name = name, Audit = new Audit { CreatedBy = user.SecurityUserCode } });
                return unitOfWork.Commit();
            });

            using var connection = new NpgsqlConnection(_api.ConnectionString);
            connection.Open();
            // Reads the audit table over its own Npgsql connection. The unique name is matched
            // inside newvalues through a parameter, with % on both sides.
            using var command = new NpgsqlCommand("SELECT tablename, action, userdescription, menudescription FROM auditdata WHERE usercode = 9061 AND newvalues LIKE @name", connection);
            command.Parameters.AddWithValue("name", $"%{name}%");
            using var reader = command.ExecuteReader();
            Assert.True(reader.Read());
            // The row should record the lower-case table name, the action "Added", and the names
            // of the user and menu, not just their codes.
            Assert.Equal(("jobofferparametergroups", "Added", "Auditor", "Recruitment setup"), (reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3)));
        }
    }
}
