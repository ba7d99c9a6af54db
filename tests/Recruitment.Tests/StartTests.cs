/*
 * Saves one job type through the API and reads it back by code, checking both names and the
 * creator.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using Models.Recruitment;
using Models.Recruitment.Resource;
using Xunit;

namespace Recruitment.Tests
{
    [Collection("api")]
    public class StartTests
    {
        private readonly ApiFixture _api;

        public StartTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public async Task JobTypeIsSavedAndReadBack()
        {
            var client = _api.Client();
            // The list is refused with NotExistdata only while no job type is stored, so this
            // check needs an empty job-type table.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync("api/JobType").Refused());

            var saved = await client.PostAsJsonAsync("api/JobType", new { name = "Full time", arabic_Name = "دوام كامل" }).Read<JobTypeDto>();
            var read = await client.GetAsync($"api/JobType/{saved.JobTypeCode}").Read<JobTypeDto>();

            Assert.Equal("Full time", read.Name);
            Assert.Equal("دوام كامل", read.Arabic_Name);
            Assert.Equal(1, read.Audit.CreatedBy);
        }
    }
}
