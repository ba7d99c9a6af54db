/*
 * Integration tests for the recruitment setup HTTP API, run through a client taken from the shared
 * ApiFixture. Each test creates records under unique names, reads them back through the get, list
 * and search endpoints, and then deletes them. Some checks bypass the API and use _api.Query and
 * _api.Insert to read, seed or remove database rows directly. The file test sets the AzureWorked
 * config row before its calls and resets it afterwards, because the folder where the stored file
 * is expected depends on that row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using DAL.Recruitment.Entities;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment.Resource;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// xUnit runs tests in the "api" collection one after another, not in parallel, which matters
    /// here because they share one fixture and SetAzureWorked changes a global config row.
    /// </summary>
    [Collection("api")]
    public class JobSetupTests
    {
        /// <summary>
        /// Shared fixture that supplies the HTTP client, the data folder and direct database access
        /// through Query and Insert.
        /// </summary>
        private readonly ApiFixture _api;

        public JobSetupTests(ApiFixture api)
        {
            _api = api;
        }


        /// <summary>
        /// Builds a quick-search body for page 1 with up to 10 rows; callers pass a unique name,
        /// which is what lets Assert.Single expect exactly one hit.
        /// </summary>
        private static object Search(string text) => new { isQuickSearch = true, srchQuickSearch = text, pagingRequest = new { pageNumber = 1, pageSize = 10 } };

        [Fact]
        public async Task JobOfferParameterGroupIsKept()
        {
            var client = _api.Client();
            // A unique name keeps this test's rows apart from rows left by other tests or earlier
            // runs.
            var name = ApiFixture.Unique("Salary");
            var group = await client.PostAsJsonAsync("api/JobOfferParameterGroup", new { name, arabic_Name = name }).Read<JobOfferParameterGroupDto>();
            await client.PutAsJsonAsync($"api/JobOfferParameterGroup/{group.JobOfferParameterGroupCode}", new { name = name + " pkg", arabic_Name = name }).Read<JobOfferParameterGroupDto>();

            // The search uses the renamed value, so finding one row proves the update was saved.
            var found = await client.PostAsJsonAsync("api/JobOfferParameterGroup/GetJobOfferParameterGroupSearch", Search(name + " pkg")).Read<PagingResult<JobOfferParameterGroupDto>>();
            var read = Assert.Single(found.Items);
            // After a create and an update, both audit fields are expected to be 1.
            Assert.Equal(1, read.Audit.CreatedBy);
            Assert.Equal(1, read.Audit.ModifiedBy);
            Assert.Contains(await client.GetAsync("api/JobOfferParameterGroup").Read<List<JobOfferParameterGroupDto>>(), g => g.JobOfferParameterGroupCode == group.JobOfferParameterGroupCode);

            await client.DeleteAsync($"api/JobOfferParameterGroup/{group.JobOfferParameterGroupCode}").Read<int>();
            // After the delete, reading the row is refused with the NotExistdata message instead
            // of returning an empty result.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/JobOfferParameterGroup/{group.JobOfferParameterGroupCode}").Refused());
        }

        [Fact]
        public async Task JobOfferParametersAreOrderedInTheirGroup()
        {
            var client = _api.Client();
            var group = await client.PostAsJsonAsync("api/JobOfferParameterGroup", new { name = ApiFixture.Unique("Allowances"), arabic_Name = ApiFixture.Unique("بدلات") }).Read<JobOfferParameterGroupDto>();
            var code = group.JobOfferParameterGroupCode;
            // The endpoint reports the next free order number: 1 for an empty group and, after
            // orders 1 and 2 are used, 3.
            Assert.Equal(1, await client.GetAsync($"api/JobOfferParameter/GetMaxOrderNo?jobOfferParameterGroupCode={code}").Read<int>());

            // Local factory for parameters in this group, with ParameterType fixed at 1.
            JobOfferParameterDto Parameter(string name, int orderNo, bool active) => new JobOfferParameterDto { JobOfferParameterGroupCode = code, Name = name, Arabic_Name = name, ParameterType = 1, OrderNo = orderNo, IsActive = active };
            var housing = await client.PostAsJsonAsync("api/JobOfferParameter", Parameter(ApiFixture.Unique("Housing"), 1, true)).Read<JobOfferParameterDto>();
            // Transport is created inactive so the active list can later be shown to leave it out.
            var transport = await client.PostAsJsonAsync("api/JobOfferParameter", Parameter(ApiFixture.Unique("Transport"), 2, false)).Read<JobOfferParameterDto>();
            Assert.Equal(3, await client.GetAsync($"api/JobOfferParameter/GetMaxOrderNo?jobOfferParameterGroupCode={code}").Read<int>());
            // Order 2 is already held by transport, so a new name with that order is refused.
            Assert.Equal(RecruitmentCommonRes.OrderNoAlreadyExist, await client.PostAsJsonAsync("api/JobOfferParameter", Parameter(ApiFixture.Unique("Food"), 2, true)).Refused());
            // Reusing housing's name with the free order 5 is refused for the name instead.
            Assert.Equal(RecruitmentCommonRes.NameAlreadyExist, await client.PostAsJsonAsync("api/JobOfferParameter", Parameter(housing.Name, 5, true)).Refused());

            transport.Name += " renamed";
            // Sends back the whole DTO that create returned, with only the name changed.
            await client.PutAsJsonAsync($"api/JobOfferParameter/{transport.JobOfferParameterCode}", transport).Read<JobOfferParameterDto>();
            // Saving housing with its own order 1 must not clash with itself.
            await client.PutAsJsonAsync($"api/JobOfferParameter/{housing.JobOfferParameterCode}", Parameter(housing.Name, 1, true)).Read<JobOfferParameterDto>();
            // Swaps the two orders, housing to 2 and transport to 1, so the sorted read must list
            // transport first.
            await client.PostAsJsonAsync("api/JobOfferParameter/UpdateSorting", new[] { new { jobOfferParameterCode = housing.JobOfferParameterCode, orderNo = 2 }, new { jobOfferParameterCode = transport.JobOfferParameterCode, orderNo = 1 } }).Read<int>();
            var sorted = await client.PostAsJsonAsync("api/JobOfferParameter/SortingJobGroupParameter_Read", new { jobOfferParameterGroupCode = code, pagingRequest = new { pageNumber = 1, pageSize = 10 } }).Read<PagingResult<JobOfferParameterDto>>();
            Assert.Equal(new int?[] { transport.JobOfferParameterCode, housing.JobOfferParameterCode }, sorted.Items.Select(p => p.JobOfferParameterCode));
            Assert.Equal(transport.Name, sorted.Items[0].Name);
            // Transport went through an update, so its ModifiedBy is expected to be set to 1.
            Assert.Equal(1, sorted.Items[0].ModifiedBy);

            var active = await client.GetAsync("api/JobOfferParameter/GetActiveJobOfferParameters").Read<List<JobOfferParameterDto>>();
            Assert.Contains(active, p => p.JobOfferParameterCode == housing.JobOfferParameterCode);
            Assert.DoesNotContain(active, p => p.JobOfferParameterCode == transport.JobOfferParameterCode);
            await client.DeleteAsync($"api/JobOfferParameter/{transport.JobOfferParameterCode}").Read<int>();
            // A second delete of the same code is refused with NotExistdata rather than succeeding
            // again.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.DeleteAsync($"api/JobOfferParameter/{transport.JobOfferParameterCode}").Refused());
        }

        [Fact]
        public async Task EvaluationParameterKeepsItsChoices()
        {
            var client = _api.Client();
            // This stage exists only to test filtering parameters by interview stage further down.
            var stage = await client.PostAsJsonAsync("api/JobApplySteps", new { name = ApiFixture.Unique("Panel"), arabic_Name = "لجنة" }).Read<PersonalInterviewStagesDto>();
            var name = ApiFixture.Unique("Communication");
            var saved = await client.PostAsJsonAsync("api/EvaluationParameter", new
            {
                name, arabic_Name = name, parameterTypeCode = 2, isActive = true,
                evaluationParameterChoice = new[] { new { description = "Good", isTrue = true }, new { description = "Poor", isTrue = false } }
            }).Read<EvaluationParameterDto>();
            var read = await client.GetAsync($"api/EvaluationParameter/{saved.EvaluationParameterCode}").Read<EvaluationParameterDto>();
            // The descriptions are sorted before comparing, so the order in which the server
            // returns choices does not matter.
            Assert.Equal(new[] { "Good", "Poor" }, read.EvaluationParameterChoice.Select(c => c.Description).OrderBy(d => d));
            // Each saved choice carries the code of its parent parameter.
            Assert.All(read.EvaluationParameterChoice, c => Assert.Equal(saved.EvaluationParameterCode, c.EvaluationParameterCode));

            // The update body holds only "Fair" and a zero code, while the route holds the real
            // code.
            read.EvaluationParameterChoice = new List<EvaluationParameterChoiceDto> { new EvaluationParameterChoiceDto { Description = "Fair", IsTrue = true } };
            read.EvaluationParameterCode = 0;
            await client.PutAsJsonAsync($"api/EvaluationParameter/{saved.EvaluationParameterCode}", read).Read<EvaluationParameterDto>();
            // Reading the table directly shows that the old choices were replaced and not
            // appended, leaving only "Fair".
            Assert.Equal(new[] { "Fair" }, _api.Query(c => c.EvaluationParameterChoices.Where(p => p.EvaluationParameterCode == saved.EvaluationParameterCode).Select(p => p.Description).ToList()));
            // A duplicate English name is refused even when the Arabic name differs.
            Assert.Equal(RecruitmentCommonRes.NameAlreadyExist, await client.PostAsJsonAsync("api/EvaluationParameter", new { name, arabic_Name = "x", parameterTypeCode = 2 }).Refused());

            // The parameter types are expected to be exactly codes 1 and 2.
            Assert.Equal(new[] { 1, 2 }, (await client.GetAsync("api/EvaluationParameter/GetParameterTypes").Read<List<ParameterTypeDto>>()).Select(t => t.ParameterTypeCode).OrderBy(c => c));
            Assert.Contains(await client.GetAsync("api/EvaluationParameter/GetActiveEvaluationParameters").Read<List<EvaluationParameterDto>>(), p => p.Name == name);
            Assert.Single((await client.PostAsJsonAsync("api/EvaluationParameter/GetEvaluationParameterSearch", Search(name)).Read<PagingResult<EvaluationParameterDto>>()).Items);
            // Lists type-2 parameters for the stage; the new parameter shows up while it has no
            // link to the stage.
            var url = $"api/EvaluationParameter/GetEvaluationParameterForInterviewStage?parameterTypeCode=2&personalInterviewStageCode={stage.PersonalInterviewStageCode}";
            Assert.Contains(await client.GetAsync(url).Read<List<EvaluationParameterDto>>(), p => p.Name == name);
            // Inserting the link row directly makes the same query leave the parameter out.
            _api.Insert(new EvaluationInterviewStage { EvaluationParameterCode = saved.EvaluationParameterCode, PersonalInterviewStageCode = stage.PersonalInterviewStageCode.Value });
            Assert.DoesNotContain(await client.GetAsync(url).Read<List<EvaluationParameterDto>>(), p => p.Name == name);

            // The link row is removed directly before the API delete, because it was added outside
            // the API.
            _api.Query(c => c.EvaluationInterviewStages.Where(p => p.EvaluationParameterCode == saved.EvaluationParameterCode).ExecuteDelete());
            await client.DeleteAsync($"api/EvaluationParameter/{saved.EvaluationParameterCode}").Read<int>();
            // Deleting the parameter also leaves no choice rows for its code.
            Assert.False(_api.Query(c => c.EvaluationParameterChoices.Any(p => p.EvaluationParameterCode == saved.EvaluationParameterCode)));
        }

        [Fact]
        public async Task InterviewStageIsKept()
        {
            var client = _api.Client();
            var name = ApiFixture.Unique("HR interview");
            // needInvatition is true on create, but the update body leaves it out.
            var stage = await client.PostAsJsonAsync("api/JobApplySteps", new { name, arabic_Name = name, subject = "Invitation", body = "Dear candidate", needInvatition = true }).Read<PersonalInterviewStagesDto>();
            var id = stage.PersonalInterviewStageCode;
            await client.PutAsJsonAsync($"api/JobApplySteps/{id}", new { personalInterviewStageCode = id, name, arabic_Name = name, subject = "Updated", body = "Dear candidate" }).Read<PersonalInterviewStagesDto>();

            var read = await client.GetAsync($"api/JobApplySteps/{id}").Read<PersonalInterviewStagesDto>();
            Assert.Equal("Updated", read.Subject);
            // The read-back expects false, so the update replaced the flag with the body's default
            // instead of keeping true.
            Assert.False(read.NeedInvatition);
            Assert.Equal(1, read.Audit.CreatedBy);
            // The endpoint name is used exactly as the API exposes it.
            Assert.Single((await client.PostAsJsonAsync("api/JobApplySteps/GetPersonalInterviewStagessSearch", Search(name)).Read<PagingResult<PersonalInterviewStagesDto>>()).Items);
            Assert.Contains(await client.GetAsync("api/JobApplySteps").Read<List<PersonalInterviewStagesDto>>(), s => s.PersonalInterviewStageCode == id);

            await client.DeleteAsync($"api/JobApplySteps/{id}").Read<int>();
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.DeleteAsync($"api/JobApplySteps/{id}").Refused());
        }

        /// <summary>
        /// Runs once with AzureWorked off and once with it on, and each run expects the file in a
        /// different folder.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task RequiredFileContentIsStoredAndRemoved(bool azure)
        {
            var client = _api.Client();
            // Set before the create so the upload is stored under the chosen mode.
            SetAzureWorked(azure);
            try
            {
                var name = ApiFixture.Unique("Passport");
                var saved = await client.PostAsJsonAsync("api/RecruitRequiredFile", new { name, arabic_Name = name, description = "copy", fileName = "passport.pdf", content = Encoding.UTF8.GetBytes("scan"), clientCode = 1, branchId = 1 }).Read<RecruitRequiredFilesDto>();
                // With AzureWorked on, the file is expected under blobs/Recruitment/1/1; otherwise
                // under files.
                var folder = azure ? Path.Combine(_api.DataFolder, "blobs", "Recruitment", "1", "1") : Path.Combine(_api.DataFolder, "files");
                // D6 pads the code to six digits, so code 42 becomes folder "000042".
                var file = Path.Combine(folder, "RecruitRequiredFiles", saved.RecruitRequiredFileCode.Value.ToString("D6"), "passport.pdf");
                // The byte content sent in the JSON body is expected on disk as the raw text
                // "scan".
                Assert.Equal("scan", File.ReadAllText(file));

                var read = await client.GetAsync($"api/RecruitRequiredFile/{saved.RecruitRequiredFileCode}").Read<RecruitRequiredFilesDto>();
                // A read returns the content loaded back from storage.
                Assert.Equal("scan", Encoding.UTF8.GetString(read.Content));
                Assert.Single((await client.PostAsJsonAsync("api/RecruitRequiredFile/GetRecruitRequiredFilesSearch", Search(name)).Read<PagingResult<RecruitRequiredFilesDto>>()).Items);
                Assert.Contains(await client.GetAsync("api/RecruitRequiredFile").Read<List<RecruitRequiredFilesDto>>(), f => f.Name == name);

                await client.DeleteAsync($"api/RecruitRequiredFile/{saved.RecruitRequiredFileCode}").Read<int>();
                // Deleting the record also removes its file from disk.
                Assert.False(File.Exists(file));
                Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/RecruitRequiredFile/{saved.RecruitRequiredFileCode}").Refused());
            }
            finally
            {
                // Reset in finally so later tests see False even when an assertion fails.
                SetAzureWorked(false);
            }
        }

        private void SetAzureWorked(bool value)
        {
            // Updates every row with key AzureWorked in one SQL statement without loading
            // entities, storing the string "True" or "False".
            _api.Query(c => c.ConfigParameter.Where(p => p.ConfigKey == "AzureWorked").ExecuteUpdate(s => s.SetProperty(p => p.ConfigValue, value ? "True" : "False")));
        }
    }
}
