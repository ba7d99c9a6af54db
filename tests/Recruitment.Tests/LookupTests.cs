/*
 * Integration tests for the recruitment lookup endpoints (job types, job roles, job categories,
 * company domains, company sizes and hiring rejection reasons), called over HTTP with clients from
 * the shared ApiFixture. Each test puts a random token or number into the rows it creates, so a
 * quick search on that value matches only those rows even though other tests leave their own rows
 * behind. Where a test needs a delete to be refused because a lookup is in use, it inserts the
 * dependent row straight through the fixture instead of going through another API. Search builds
 * the quick-search body that the lookup search endpoints accept and reads back a paged result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.Recruitment.Entities;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using Models.Recruitment.Resource;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// xUnit gives every class in the "api" collection the same ApiFixture instance and does not
    /// run these classes in parallel with each other.
    /// </summary>
    [Collection("api")]
    public class LookupTests
    {
        private readonly ApiFixture _api;

        public LookupTests(ApiFixture api)
        {
            _api = api;
        }

        /// <summary>
        /// Format "N" writes the GUID as 32 hex digits with no hyphens or braces, so the first
        /// eight can go into names, search text and URLs as they are.
        /// </summary>
        private static string Token() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The body asks for page 1 with pageSize rows. When sortBy is given it adds a single
        /// descending sort on that column; when it is null the sort property is sent as null. The
        /// response is deserialized as PagingResult&lt;T&gt;.
        /// </summary>
        private static Task<PagingResult<T>> Search<T>(HttpClient client, string path, string text, int pageSize = 10, string sortBy = null) =>
            client.PostAsJsonAsync(path, new
            {
                isQuickSearch = true,
                srchQuickSearch = text,
                pagingRequest = new { pageNumber = 1, pageSize, sort = sortBy == null ? null : new[] { new { columnName = sortBy, sortDirection = "DESC" } } }
            }).Read<PagingResult<T>>();

        [Fact]
        public async Task JobTypeIsEditedSearchedAndDeleted()
        {
            var token = Token();
            var client = _api.Client();
            // Both job types carry the same token, so a search on the token matches exactly these
            // two rows.
            var first = await client.PostAsJsonAsync("api/JobType", new { name = "A " + token, arabic_Name = "أ " + token }).Read<JobTypeDto>();
            var second = await client.PostAsJsonAsync("api/JobType", new { name = "B " + token, arabic_Name = "ب " + token }).Read<JobTypeDto>();

            // The checks below expect CreatedBy 1 and ModifiedBy 2, so the edit goes through
            // Client(2), which acts as a different user from the default client.
            await _api.Client(2).PutAsJsonAsync($"api/JobType/{first.JobTypeCode}", new { name = "C " + token, arabic_Name = "ج " + token }).Read<JobTypeDto>();
            var edited = await client.GetAsync($"api/JobType/{first.JobTypeCode}").Read<JobTypeDto>();
            Assert.Equal("C " + token, edited.Name);
            Assert.Equal((1, 2), (edited.Audit.CreatedBy, edited.Audit.ModifiedBy));
            // The "s" format drops fractions of a second, so this checks that the edit left the
            // creation time unchanged to the second.
            Assert.Equal(first.Audit.CreationDate.Value.ToString("s"), edited.Audit.CreationDate.Value.ToString("s"));
            Assert.NotNull(edited.Audit.ModificationDate);

            // With page size 1 and a descending sort on Name, the names "C token" (first, after
            // its edit) and "B token" sort with C first. The single item is therefore first, while
            // TotalCount still counts both.
            var page = await Search<JobTypeDto>(client, "api/JobType/GetJobTypeSearch", token, 1, "Name");
            Assert.Equal(2, page.TotalCount);
            Assert.Equal(first.JobTypeCode, Assert.Single(page.Items).JobTypeCode);
            // The Arabic letter in the search text matches only the second row's arabic_Name.
            var arabic = await Search<JobTypeDto>(client, "api/JobType/GetJobTypeSearch", "ب " + token);
            Assert.Equal(second.JobTypeCode, Assert.Single(arabic.Items).JobTypeCode);

            await client.DeleteAsync($"api/JobType/{first.JobTypeCode}").Read<int>();
            await client.DeleteAsync($"api/JobType/{second.JobTypeCode}").Read<int>();
            // After both deletes, a read, a second delete and a search on the token are all
            // refused with NotExistdata. The search does not come back as an empty page. It is
            // posted without a pagingRequest.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/JobType/{first.JobTypeCode}").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.DeleteAsync($"api/JobType/{first.JobTypeCode}").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.PostAsJsonAsync("api/JobType/GetJobTypeSearch", new { isQuickSearch = true, srchQuickSearch = token }).Refused());
        }

        [Fact]
        public async Task JobRoleIsSavedListedSearchedAndDeleted()
        {
            var token = Token();
            var client = _api.Client();
            var role = await client.PostAsJsonAsync("api/JobRole", new { name = "Lead " + token, arabic_Name = "قائد " + token }).Read<JobRoleDto>();
            await client.PutAsJsonAsync($"api/JobRole/{role.JobRoleCode}", new { name = "Head " + token, arabic_Name = "رئيس " + token }).Read<JobRoleDto>();

            // The list and the Arabic search are checked against the values set by the edit, not
            // the values from the create.
            Assert.Contains(await client.GetAsync("api/JobRole").Read<List<JobRoleDto>>(), r => r.Name == "Head " + token);
            Assert.Equal(role.JobRoleCode, Assert.Single((await Search<JobRoleDto>(client, "api/JobRole/GetJobRoleSearch", "رئيس " + token)).Items).JobRoleCode);

            await client.DeleteAsync($"api/JobRole/{role.JobRoleCode}").Read<int>();
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/JobRole/{role.JobRoleCode}").Refused());
        }

        [Fact]
        public async Task JobCategoryInUseByPositionsCannotBeRemoved()
        {
            var token = Token();
            var client = _api.Client();
            var used = await client.PostAsJsonAsync("api/JobCategory", new { name = "IT " + token, arabic_Name = "تقنية " + token }).Read<JobCategoryDto>();
            var free = await client.PostAsJsonAsync("api/JobCategory", new { name = "HR " + token, arabic_Name = "موارد " + token }).Read<JobCategoryDto>();
            // The position is inserted directly and points at the "used" category. That link is
            // what makes its delete fail below.
            _api.Insert(new Position { PositionCode = "P" + token, Name = "Developer", Arabic_Name = "مطور", JobCategoryCode = used.JobCategoryCode });

            // With this header on the client, the next check expects JobCategoryName to carry the
            // category's Arabic name.
            client.DefaultRequestHeaders.Add("Language", "1");
            var job = (await client.GetAsync("api/JobCategory/GetAllJobsList").Read<List<PositionDto>>()).Single(p => p.PositionCode == "P" + token);
            Assert.Equal("تقنية " + token, job.JobCategoryName);
            Assert.Contains(await client.GetAsync("api/JobCategory/GetJobCategoryList").Read<List<JobCategoryDto>>(), c => c.JobCategoryCode == free.JobCategoryCode);
            Assert.Equal(2, (await Search<JobCategoryDto>(client, "api/JobCategory/GetJobCategorySearch", token)).TotalCount);

            // The category referenced by a position is refused with its own message. The
            // unreferenced one is deleted, and deleting it a second time gives NotExistdata.
            Assert.Equal(RecruitmentCommonRes.MsgJobCategoryRelatedToJobs, await client.DeleteAsync($"api/JobCategory/{used.JobCategoryCode}").Refused());
            await client.DeleteAsync($"api/JobCategory/{free.JobCategoryCode}").Read<int>();
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.DeleteAsync($"api/JobCategory/{free.JobCategoryCode}").Refused());
        }

        [Fact]
        public async Task CompanyDomainInUseByExperiencesCannotBeRemoved()
        {
            var token = Token();
            var client = _api.Client();
            var domain = await client.PostAsJsonAsync("api/CompanyDomain", new { name = "Banking " + token, arabic_Name = "بنوك " + token }).Read<CompanyDomainDto>();
            Assert.Equal(domain.CompanyDomainCode, Assert.Single((await Search<CompanyDomainDto>(client, "api/CompanyDomain/GetCompanyDomainSearch", "بنوك " + token)).Items).CompanyDomainCode);
            // The check is false before any experience row references the domain. It turns true
            // once the row below is inserted, and the delete is then refused.
            Assert.False(await client.GetAsync($"api/CompanyDomain/IsCompanyDomainExistinJobs?id={domain.CompanyDomainCode}").Read<bool>());

            _api.Insert(new RecruitEmployeeExperiance { RecruitEmployeeCode = 1, CompanyName = token, CompanyDomainCode = domain.CompanyDomainCode });
            Assert.True(await client.GetAsync($"api/CompanyDomain/IsCompanyDomainExistinJobs?id={domain.CompanyDomainCode}").Read<bool>());
            Assert.Equal(RecruitmentCommonRes.MsgCompanyDomainRelatedToJobs, await client.DeleteAsync($"api/CompanyDomain/{domain.CompanyDomainCode}").Refused());
            // A delete of code 0 is refused with NotExistdata.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.DeleteAsync("api/CompanyDomain/0").Refused());
        }

        [Fact]
        public async Task CompanySizesAreListedBySizeAndSearchedByNumber()
        {
            var client = _api.Client();
            // Random.Next excludes its upper bound, so from falls in 100000–899999. All sizes here
            // are offsets from it, which keeps the searched number unlikely to match another
            // test's rows.
            var from = new Random().Next(100000, 900000);
            // The larger range is created first, so the list order checked below cannot come from
            // insertion order. The list must put the smaller range first by size.
            var large = await client.PostAsJsonAsync("api/CompanySize", new { fromSize = from + 50, toSize = from + 99 }).Read<CompanySizeDto>();
            var small = await client.PostAsJsonAsync("api/CompanySize", new { fromSize = from, toSize = from + 49 }).Read<CompanySizeDto>();
            // The edit widens the larger range. For example, with from = 100000 it becomes
            // 100050–100199, and searching "100199" then finds only that row with its new ToSize.
            await client.PutAsJsonAsync($"api/CompanySize/{large.CompanySizeCode}", new { fromSize = from + 50, toSize = from + 199 }).Read<CompanySizeDto>();

            var list = (await client.GetAsync("api/CompanySize/GetCompanySizeList").Read<List<CompanySizeDto>>()).Select(s => s.CompanySizeCode).ToList();
            Assert.True(list.IndexOf(small.CompanySizeCode) < list.IndexOf(large.CompanySizeCode));
            var found = Assert.Single((await Search<CompanySizeDto>(client, "api/CompanySize/GetCompanySizeSearch", (from + 199).ToString())).Items);
            Assert.Equal((large.CompanySizeCode, from + 199), (found.CompanySizeCode, found.ToSize));

            await client.DeleteAsync($"api/CompanySize/{small.CompanySizeCode}").Read<int>();
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/CompanySize/{small.CompanySizeCode}").Refused());
        }

        [Fact]
        public async Task RejectHiringReasonUsedByHiringCannotBeRemoved()
        {
            var token = Token();
            var client = _api.Client();
            var reason = await client.PostAsJsonAsync("api/RejectHiring", new { name = "Salary " + token, arabic_Name = "الراتب " + token }).Read<ReasonsRejectHiringDto>();
            Assert.Contains(await client.GetAsync("api/RejectHiring").Read<List<ReasonsRejectHiringDto>>(), r => r.RejectHiringCode == reason.RejectHiringCode);
            Assert.Single((await Search<ReasonsRejectHiringDto>(client, "api/RejectHiring/GetReasonsRejectHiringsSearch", token)).Items);

            // Once a hiring detail row references the reason, its delete is refused with
            // MsgRejectHiringRelatedToHiringDetails.
            _api.Insert(new HirinigDetails { ApplyForJobCode = 1, RejectHiringCode = reason.RejectHiringCode });
            Assert.Equal(RecruitmentCommonRes.MsgRejectHiringRelatedToHiringDetails, await client.DeleteAsync($"api/RejectHiring/{reason.RejectHiringCode}").Refused());
        }
    }
}
