/*
 * Covers endorsement and terms-and-conditions endpoints, and checks that writes are recorded in
 * the audit table only while auditing is enabled. The terms test works in order on the stored
 * terms row. It saves new text, then saves with the redisplay flag, which clears candidates'
 * approvals. Finally it adds and removes a second row. The audit test sends requests under a
 * generated user and menu code, then reads the auditdata table directly through Npgsql and
 * compares it with a host where auditing is switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.Recruitment.Entities;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Npgsql;
using Xunit;

namespace Recruitment.Tests
{
    [Collection("api")]
    public class TermsAndAuditTests
    {
        private readonly ApiFixture _api;

        public TermsAndAuditTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public async Task EndorsementIsAddedEditedAndReadFirst()
        {
            var client = _api.Client();
            var added = await client.PostAsJsonAsync("api/Endorsement", new { endorsement = "I confirm", arabic_Endorsement = "أقر" }).Read<EndorsementDto>();
            Assert.Equal(1, added.CreatedBy);

            // The edit goes through Client(3), and the read below shows 3 as ModifiedBy, while the
            // add through the default client shows 1 as CreatedBy.
            await _api.Client(3).PutAsJsonAsync($"api/Endorsement/{added.EndorsementCode}", new { endorsement = "I confirm again", arabic_Endorsement = "أقر مجددا" }).Read<EndorsementDto>();
            // The test expects the first endorsement to be the one it just added, so it needs no
            // older endorsement row.
            var first = await client.GetAsync("api/Endorsement/GetFirstEndorsement").Read<EndorsementDto>();
            Assert.Equal((added.EndorsementCode, "I confirm again", 3), (first.EndorsementCode, first.Endorsement, first.ModifiedBy.Value));
        }

        [Fact]
        public async Task TermsAreSavedAndRedisplayResetsApprovals()
        {
            var client = _api.Client();
            var terms = await client.GetAsync("api/RecruitmentTermAndCondition/GetTermAndCondition").Read<TermAndConditionDto>();
            Assert.True(terms.TermsAndConditionsId > 0);
            // An approving candidate inserted directly must appear in the approvals list.
            var approved = _api.Insert(new ForeignerUser { Name = "Approver", Email = "approver@test", ApproveTermsAndConditions = true })[0];
            Assert.Contains(await client.GetAsync("api/RecruitmentTermAndCondition/GetApproveTermsAndConditions").Read<List<ForeignerUserDto>>(), u => u.ForeignerUserCode == approved.ForeignerUserCode);

            // Posting with the existing id updates that row. Without the redisplay flag the
            // candidate's approval is kept.
            await client.PostAsJsonAsync("api/RecruitmentTermAndCondition", new { terms.TermsAndConditionsId, termsAndConditions = "New terms", arabic_TermsAndConditions = "شروط جديدة" }).Read<TermAndConditionDto>();
            var saved = await client.GetAsync("api/RecruitmentTermAndCondition/GetTermAndCondition").Read<TermAndConditionDto>();
            Assert.Equal((terms.TermsAndConditionsId, "New terms", "شروط جديدة", 1), (saved.TermsAndConditionsId, saved.TermsAndConditions, saved.Arabic_TermsAndConditions, saved.Audit.ModifiedBy));
            Assert.Contains(await client.GetAsync("api/RecruitmentTermAndCondition/GetApproveTermsAndConditions").Read<List<ForeignerUserDto>>(), u => u.ForeignerUserCode == approved.ForeignerUserCode);

            // With saveWithRedisplayForAllUser set, the save clears approvals, so the candidate no
            // longer appears among approvers.
            await client.PostAsJsonAsync("api/RecruitmentTermAndCondition", new { terms.TermsAndConditionsId, termsAndConditions = "New terms", saveWithRedisplayForAllUser = true }).Read<TermAndConditionDto>();
            Assert.DoesNotContain(await client.GetAsync("api/RecruitmentTermAndCondition/GetApproveTermsAndConditions").Read<List<ForeignerUserDto>>(), u => u.ForeignerUserCode == approved.ForeignerUserCode);

            // A post without an id adds a new row. Deleting it by its id and text must remove
            // exactly one row, which shows it was stored as posted.
            var added = await client.PostAsJsonAsync("api/RecruitmentTermAndCondition", new { termsAndConditions = "Other terms" }).Read<TermAndConditionDto>();
            Assert.Equal(1, _api.Query(c => c.TermsAndConditions.Where(p => p.TermsAndConditionsId == added.TermsAndConditionsId && p.TermsAndConditions == "Other terms").ExecuteDelete()));
        }

        [Fact]
        public async Task SavesAreAuditedOnlyWhenAuditingIsEnabled()
        {
            // Next's upper bound is exclusive, so the code falls between 100000 and 899999. The
            // same value is used as both the user code and the menu code, so the audit rows can be
            // found by user code.
            var code = new Random().Next(100000, 900000);
            _api.Insert(new SecurityUser { SecurityUserCode = code, Name = "Auditor", Arabic_Name = "مدقق", SecurityGroupCode = 1 });
            _api.Insert(new SystemMenu { SystemMenuCode = code, Name = "Recruitment menu", Arabic_Name = "قائمة التوظيف" });

            var client = _api.Client(code);
            client.DefaultRequestHeaders.Add("MenuCode", code.ToString());
            var role = await client.PostAsJsonAsync("api/JobRole", new { name = "Audited", arabic_Name = "مدقق" }).Read<JobRoleDto>();
            await client.PutAsJsonAsync($"api/JobRole/{role.JobRoleCode}", new { name = "Audited twice", arabic_Name = "مدقق" }).Read<JobRoleDto>();
            var rows = AuditRows(code);
            // Each save writes one audit row carrying the table name, the action, the user's name
            // and the menu's name, taken from the inserted user and menu.
            Assert.Contains(("jobroles", "Added", "Auditor", "Recruitment menu"), rows);
            Assert.Contains(("jobroles", "Modified", "Auditor", "Recruitment menu"), rows);

            // The derived host reads IsAuditingDataEnabled as false, and the using declaration
            // disposes it when the test ends.
            using var off = _api.WithWebHostBuilder(b => b.UseSetting("IsAuditingDataEnabled", "false"));
            var offClient = off.CreateClient();
            // This client comes from the derived host, so the user and menu headers are added by
            // hand.
            offClient.DefaultRequestHeaders.Add("UserCode", code.ToString());
            offClient.DefaultRequestHeaders.Add("MenuCode", code.ToString());
            await offClient.PutAsJsonAsync($"api/JobRole/{role.JobRoleCode}", new { name = "Not audited", arabic_Name = "مدقق" }).Read<JobRoleDto>();
            // The update through the host with auditing off adds no row, so the count stays where
            // it was before.
            Assert.Equal(rows.Count, AuditRows(code).Count);
        }

        /// <summary>
        /// Reads the four columns with a parameterised query. GetString throws if any of them is
        /// null in a matching row.
        /// </summary>
        private List<(string, string, string, string)> AuditRows(int userCode)
        {
            using var connection = new NpgsqlConnection(_api.ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand("SELECT tablename, action, userdescription, menudescription FROM auditdata WHERE usercode = @code", connection);
            command.Parameters.AddWithValue("code", userCode);
            using var reader = command.ExecuteReader();
            var rows = new List<(string, string, string, string)>();
            while (reader.Read())
                rows.Add((reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3)));
            return rows;
        }
    }
}
