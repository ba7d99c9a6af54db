/*
 * Tests the recruitment-job endpoints together with the related stage, candidate and
 * evaluation-responsibility endpoints. MakeRefs inserts a fresh set of uniquely named reference
 * rows. NewJob turns them into a job DTO, AddJob posts that DTO, and Apply inserts a candidate
 * with a submitted application for it. The tests cover adding a job with its child lists and
 * reading it back, and editing it before and after candidates apply. They also cover the delete
 * refusal, the online-publish toggle and the saving of online columns. Further tests read
 * candidates and their stages, move a candidate through stages, and switch a security user's
 * responsibility for interviews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.Recruitment.Entities;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment.Resource;
using Xunit;

namespace Recruitment.Tests
{
    [Collection("api")]
    public class RecruitJobTests
    {
        private readonly ApiFixture _api;
        private readonly HttpClient _client;

        public RecruitJobTests(ApiFixture api)
        {
            _api = api;
            _client = api.Client();
        }

        /// <summary>
        /// Holds the reference rows one job needs, so a test can compare API output with the names
        /// and codes it inserted.
        /// </summary>
        private record Refs(Position Position, JobCategory Category, WorkSite Site, PersonalInterviewStages[] Stages, JobOfferParameter Parameter, Country Country);

        /// <summary>
        /// Every name carries the same eight-character tag, so quick searches and position codes
        /// match only this call's rows. Two interview stages are inserted, the first needing an
        /// invitation and the second not; tests reach them through Stages[0] and Stages[1]. The
        /// offer parameter is inserted after its group because it needs the group's code.
        /// </summary>
        private Refs MakeRefs()
        {
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var position = _api.Insert(new Position { PositionCode = "P" + tag, Name = "Position " + tag, Arabic_Name = "وظيفة " + tag })[0];
            var category = _api.Insert(new JobCategory { Name = "Category " + tag, Arabic_Name = "فئة", IsActive = true })[0];
            var site = _api.Insert(new WorkSite { Name = "Site " + tag, Arabic_Name = "موقع" })[0];
            var stages = _api.Insert(new PersonalInterviewStages { Name = "HR " + tag, Arabic_Name = "مقابلة", NeedInvatition = true },
                new PersonalInterviewStages { Name = "Test " + tag, Arabic_Name = "اختبار", NeedInvatition = false });
            var group = _api.Insert(new JobOfferParameterGroup { Name = "Salary " + tag, Arabic_Name = "راتب" })[0];
            var parameter = _api.Insert(new JobOfferParameter { JobOfferParameterGroupCode = group.JobOfferParameterGroupCode, Name = "Basic " + tag, Arabic_Name = "أساسي", ParameterType = 1, OrderNo = 1, IsActive = true })[0];
            var country = _api.Insert(new Country { Name = "Country " + tag, Arabic_Name = "دولة" })[0];
            return new Refs(position, category, site, stages, parameter, country);
        }

        /// <summary>
        /// The child lists give the counts checked later: one stage (Stages[0] at step 1 with
        /// responsible users "1,2"), one offer parameter, one country, one education, one
        /// nationality and two branches. The last apply date is one month from today, and the
        /// online job name is built from it.
        /// </summary>
        private RecruitJobDto NewJob(Refs refs) => new RecruitJobDto
        {
            PositionCode = refs.Position.PositionCode,
            JobCategoryCode = refs.Category.JobCategoryCode,
            WorkSiteCode = refs.Site.WorkSiteCode,
            OnlineStatus = true,
            LastApplayDate = DateTime.Today.AddMonths(1),
            RecruitJobStages = new List<RecruitJobStagesDto> { new RecruitJobStagesDto { PersonalInterviewStageCode = refs.Stages[0].PersonalInterviewStageCode, StepNumber = 1, UserCodeResponsibleInterview = "1,2" } },
            RecruitJobOfferParameters = new List<RecruitJobOfferParameterDto> { new RecruitJobOfferParameterDto { JobOfferParameterCode = refs.Parameter.JobOfferParameterCode } },
            RecruitJobCountries = new List<RecruitJobCountryDto> { new RecruitJobCountryDto { CountryCode = refs.Country.CountryCode } },
            RecruitJobEducations = new List<RecruitJobEducationDto> { new RecruitJobEducationDto { EducationCode = 1 } },
            RecruitJobNationalities = new List<RecruitJobNationalityDto> { new RecruitJobNationalityDto { NationalityCode = 1 } },
            RecruitJobBranchs = new List<RecruitJobBranchDto> { new RecruitJobBranchDto { BranchId = 1 }, new RecruitJobBranchDto { BranchId = 2 } },
        };

        /// <summary>
        /// RecruitJobCode is nullable in the DTO, and .Value expects the save to return it filled.
        /// </summary>
        private async Task<(Refs Refs, int Code)> AddJob()
        {
            var refs = MakeRefs();
            var saved = await _client.PostAsJsonAsync("api/RecruitJob", NewJob(refs)).Read<RecruitJobDto>();
            return (refs, saved.RecruitJobCode.Value);
        }

        /// <summary>
        /// Inserts a candidate and a submitted internal application at the given stage.
        /// evaluationStatus defaults to null, and the edit test later sets it to show that it
        /// blocks stage changes.
        /// </summary>
        private (ForeignerUser User, ApplyForJob Apply) Apply(int jobCode, int stageCode, byte? evaluationStatus = null)
        {
            var user = _api.Insert(new ForeignerUser { Name = "Candidate " + Guid.NewGuid().ToString("N").Substring(0, 6), Arabic_Name = "مرشح", Email = "c@x.com", ApproveTermsAndConditions = true })[0];
            var apply = _api.Insert(new ApplyForJob { RecruitJobCode = jobCode, ForeignerUserCode = user.ForeignerUserCode, IsSubmitted = true, IsInternal = true, EvaluationStatus = evaluationStatus, PersonalInterviewStageCode = stageCode })[0];
            return (user, apply);
        }

        [Fact]
        public async Task JobIsAddedWithItsPartsAndReadBack()
        {
            var (refs, code) = await AddJob();

            // Counts the stored rows of each child table for the job, in the same order as the
            // expected array below: stages, offer parameters, countries, educations, nationalities
            // and branches.
            var rows = _api.Query(c => new[] { c.RecruitJobStagess.Count(p => p.RecruitJobCode == code), c.RecruitJobOfferParameters.Count(p => p.RecruitJobCode == code), c.RecruitJobCountrys.Count(p => p.RecruitJobCode == code),
                c.RecruitJobEducationss.Count(p => p.RecruitJobCode == code), c.RecruitJobNationalitiess.Count(p => p.RecruitJobCode == code), c.RecruitJobBranchs.Count(p => p.RecruitJobCode == code) });
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 2 }, rows);
            var job = await _client.GetAsync($"api/RecruitJob/{code}").Read<RecruitJobDto>();
            // The save filled the audit columns itself; 1 is the creator the test expects for
            // requests sent through the default client.
            Assert.Equal(1, job.CreatedBy);
            Assert.NotNull(job.CreationDate);
            Assert.Equal(refs.Parameter.Name, job.RecruitJobOfferParameters.Single().Name);
            Assert.Equal(2, job.RecruitJobBranchs.Count);
            Assert.Contains(await _client.GetAsync("api/RecruitJob").Read<List<RecruitJobDto>>(), j => j.RecruitJobCode == code);

            // The quick search by the tagged position name must match exactly one job, so Single
            // also shows that no older job shares the name.
            var found = await _client.PostAsJsonAsync("api/RecruitJob/GetRecruitJobSearch", new { isQuickSearch = true, srchQuickSearch = refs.Position.Name, pagingRequest = new { pageNumber = 1, pageSize = 10 } }).Read<PagingResult<RecruitJobDto>>();
            Assert.Equal(refs.Site.Name, found.Items.Single().WorkSiteName);
            found = await _client.PostAsJsonAsync("api/RecruitJob/GetRecruitJobSearch", new { srchPositionCode = refs.Position.PositionCode, pagingRequest = new { pageNumber = 1, pageSize = 10 } }).Read<PagingResult<RecruitJobDto>>();
            Assert.Equal(refs.Category.Name, found.Items.Single().JobCategoryName);
            // This action answers with the bare position name as text, not as JSON, hence
            // GetStringAsync.
            Assert.Equal(refs.Position.Name, await _client.GetStringAsync($"api/RecruitJob/GetRecruitJobPositionName?recruitJobCode={code}"));
            Assert.Equal(new[] { refs.Position.PositionCode }, await _client.GetAsync($"api/RecruitJob/GetRecruitJobPositionCodeList?recruitJobCode={code}").Read<List<string>>());

            // The list holds every interview stage. IsSelected marks the ones on the job, and for
            // those the stored "1,2" comes back as the list [1, 2]. Stages[1], which is not on the
            // job, appears unselected.
            var stages = await _client.GetAsync($"api/RecruitJob/GetPersonalInterviewStagesRecJob?recruitJobCode={code}").Read<List<RecruitJobStagesDto>>();
            var selected = stages.Single(s => s.IsSelected);
            Assert.Equal(refs.Stages[0].Name, selected.PersonalInterviewStageName);
            Assert.Equal(new[] { 1, 2 }, selected.UserCodeResponsibleList);
            Assert.Contains(stages, s => !s.IsSelected && s.PersonalInterviewStageCode == refs.Stages[1].PersonalInterviewStageCode);

            // A second job for the same position is refused with ThisPositionStillActive while the
            // first one is active.
            Assert.Equal(RecruitmentCommonRes.ThisPositionStillActive, await _client.PostAsJsonAsync("api/RecruitJob", NewJob(refs)).Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.GetAsync("api/RecruitJob/999999").Refused());
        }

        [Fact]
        public async Task EditFollowsTheApplicantsAndDeleteIsRefusedWithCandidates()
        {
            var (refs, code) = await AddJob();
            var other = MakeRefs();
            // The job read back is edited and sent again. Its lists still carry what the read
            // returned, so only the fields set below change.
            var job = await _client.GetAsync($"api/RecruitJob/{code}").Read<RecruitJobDto>();
            job.PositionCode = other.Position.PositionCode;
            job.ShowConditionJob = true;
            job.RecruitJobStages = new List<RecruitJobStagesDto> { new RecruitJobStagesDto { RecruitJobCode = code, PersonalInterviewStageCode = refs.Stages[1].PersonalInterviewStageCode, StepNumber = 1 } };
            // The offer parameters are given the job code before the PUT; the stage list above is
            // built with it too.
            job.RecruitJobOfferParameters.ForEach(p => p.RecruitJobCode = code);
            await _client.PutAsJsonAsync($"api/RecruitJob/{code}", job).Read<RecruitJobDto>();
            var saved = _api.Query(c => c.RecruitJobs.Single(p => p.RecruitJobCode == code));
            // With no applicants yet, the position change and the stage swap to Stages[1] are both
            // stored. CreatedBy stays 1 and ModifiedBy becomes 1.
            Assert.Equal((other.Position.PositionCode, true, 1, 1), (saved.PositionCode, saved.ShowConditionJob, saved.CreatedBy, saved.ModifiedBy));
            Assert.Equal(refs.Stages[1].PersonalInterviewStageCode, _api.Query(c => c.RecruitJobStagess.Single(p => p.RecruitJobCode == code).PersonalInterviewStageCode));

            // An application now exists, so the next edit shows which fields the API still changes
            // once a job has a candidate.
            var (_, apply) = Apply(code, refs.Stages[1].PersonalInterviewStageCode);
            job.PositionCode = refs.Position.PositionCode;
            job.ShowConditionJob = false;
            job.RecruitJobStages[0].PersonalInterviewStageCode = refs.Stages[0].PersonalInterviewStageCode;
            await _client.PutAsJsonAsync($"api/RecruitJob/{code}", job).Read<RecruitJobDto>();
            saved = _api.Query(c => c.RecruitJobs.Single(p => p.RecruitJobCode == code));
            // The position stays on the other refs' position although the DTO asks for the first
            // one, while ShowConditionJob false is stored. The stage change to Stages[0] below is
            // still applied, because the application has no evaluation status.
            Assert.Equal((other.Position.PositionCode, false), (saved.PositionCode, saved.ShowConditionJob));
            Assert.Equal(refs.Stages[0].PersonalInterviewStageCode, _api.Query(c => c.RecruitJobStagess.Single(p => p.RecruitJobCode == code).PersonalInterviewStageCode));

            // Gives the application an evaluation status of 1. After that the stage change to
            // Stages[1] is ignored and the job stays on Stages[0].
            _api.Query(c => { c.ApplyForJobs.Find(apply.ApplyForJobCode).EvaluationStatus = 1; return c.SaveChanges(); });
            job.RecruitJobStages[0].PersonalInterviewStageCode = refs.Stages[1].PersonalInterviewStageCode;
            await _client.PutAsJsonAsync($"api/RecruitJob/{code}", job).Read<RecruitJobDto>();
            Assert.Equal(refs.Stages[0].PersonalInterviewStageCode, _api.Query(c => c.RecruitJobStagess.Single(p => p.RecruitJobCode == code).PersonalInterviewStageCode));

            // The job has an application, so delete is refused with MsgDeleteJobError. A job with
            // no applications is deleted together with its stage rows.
            Assert.Equal(RecruitmentCommonRes.MsgDeleteJobError, await _client.DeleteAsync($"api/RecruitJob/{code}").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.DeleteAsync("api/RecruitJob/999999").Refused());
            var (_, free) = await AddJob();
            await _client.DeleteAsync($"api/RecruitJob/{free}").Read<int>();
            Assert.False(_api.Query(c => c.RecruitJobs.Any(p => p.RecruitJobCode == free) || c.RecruitJobStagess.Any(p => p.RecruitJobCode == free)));
        }

        [Fact]
        public async Task PublishingOnlineTogglesAndOnlineColumnsAreSaved()
        {
            var (refs, code) = await AddJob();
            // The job was saved with OnlineStatus true, so the first call turns it off and the
            // second turns it back on.
            await _client.GetAsync($"api/RecruitJob/PublishOnline?recruitJobCode={code}").Read<int>();
            Assert.False(_api.Query(c => c.RecruitJobs.Single(p => p.RecruitJobCode == code).OnlineStatus));
            await _client.GetAsync($"api/RecruitJob/PublishOnline?recruitJobCode={code}").Read<int>();
            Assert.True(_api.Query(c => c.RecruitJobs.Single(p => p.RecruitJobCode == code).OnlineStatus));
            var online = await _client.GetAsync("api/RecruitJob/GetOnlineJobs").Read<List<RecruitJobDto>>();
            // The online list shows the position name, " - " and the last apply date as
            // yyyy-MM-dd; NewJob set that date to today plus one month.
            Assert.Equal($"{refs.Position.Name} - {DateTime.Today.AddMonths(1):yyyy-MM-dd}", online.Single(j => j.RecruitJobCode == code).PositionName);

            var columns = _api.Insert(new ShowOnlineRecruitColumn { Name = "Age", Arabic_Name = "العمر" }, new ShowOnlineRecruitColumn { Name = "Gender", Arabic_Name = "الجنس" });
            // Each save replaces the job's whole set of online columns. After the second save only
            // columns[1] is stored, and the first save's row is gone.
            await _client.PostAsJsonAsync("api/RecruitJob/SaveFieldsDisplayOnline", new[] { new RecruitJobOnlineColumnDto { RecruitJobCode = code, RecruitColumnCode = columns[0].RecruitColumnCode, IsOnline = true } }).Read<List<RecruitJobOnlineColumnDto>>();
            await _client.PostAsJsonAsync("api/RecruitJob/SaveFieldsDisplayOnline", new[] { new RecruitJobOnlineColumnDto { RecruitJobCode = code, RecruitColumnCode = columns[1].RecruitColumnCode, IsOnline = true } }).Read<List<RecruitJobOnlineColumnDto>>();
            Assert.Equal(new[] { columns[1].RecruitColumnCode }, _api.Query(c => c.RecruitJobOnlineColumns.Where(p => p.RecruitJobCode == code).Select(p => p.RecruitColumnCode).ToArray()));
            // The read lists every column, including those not saved for the job, and sets
            // IsOnline only for the stored one.
            var read = await _client.GetAsync($"api/RecruitJob/GetRecruitJobOnlineColumns?recruitJobCode={code}").Read<List<RecruitJobOnlineColumnDto>>();
            Assert.True(read.Single(c => c.RecruitColumnCode == columns[1].RecruitColumnCode).IsOnline);
            Assert.False(read.Single(c => c.RecruitColumnCode == columns[0].RecruitColumnCode).IsOnline);
        }

        [Fact]
        public async Task CandidatesOfAJobAreRead()
        {
            var (refs, code) = await AddJob();
            var (user, apply) = Apply(code, refs.Stages[0].PersonalInterviewStageCode);
            _api.Insert(new RecruitEmployee { ForeignerUserCode = user.ForeignerUserCode, IdentityNumber = "2900101" });
            _api.Insert(new ForeignerJobStage { RecruitJobCode = code, ForeignerUserCode = user.ForeignerUserCode, PersonalInterviewStageCode = refs.Stages[0].PersonalInterviewStageCode, StepNumber = 1 });

            // These reads start from the candidate's user code or the job code and must find the
            // user, the employee row's identity number and the stage inserted above.
            Assert.Contains(await _client.GetAsync("api/RecruitJob/GetForeignerUser").Read<List<ForeignerUserListDto>>(), u => u.Name == user.Name);
            Assert.Equal(user.Email, (await _client.GetAsync($"api/RecruitJob/GetForeignerUserByCode/{user.ForeignerUserCode}").Read<ForeignerUserOutPutDto>()).Email);
            Assert.Equal(user.Name, (await _client.GetAsync($"api/RecruitJob/GetForeignerUserByRecruitJobCode?recruitJobCode={code}").Read<List<ForeignerUserListDto>>()).Single().Name);
            var details = await _client.GetAsync($"api/RecruitJob/GetForeignerUserAndCandidateDetailsByCode/{user.ForeignerUserCode}").Read<ApiForeignerUserAndCandidatesCustom>();
            Assert.Equal((user.Name, "2900101"), (details.ForeignerUserNavigation.Name, details.RecruitEmployeeNavigation.IdentityNumber));
            Assert.Equal(refs.Stages[0].Name, (await _client.GetAsync($"api/RecruitJob/GetForeignerJobStage?recruitJobCode={code}&foreignerUserCode={user.ForeignerUserCode}").Read<List<ForeignerJobStagesDto>>()).Single().PersonalInterviewStageName);

            Assert.Equal(apply.ApplyForJobCode, (await _client.GetAsync($"api/RecruitJob/GetApplyForJobListByRecruitJobCode?recruitJobCode={code}").Read<List<ApplyForJobDto>>()).Single().ApplyForJobCode);
            Assert.Equal(user.ForeignerUserCode, (await _client.GetAsync($"api/RecruitJob/GetApplyForJobById?applyJobCode={apply.ApplyForJobCode}").Read<ApplyForJobDto>()).ForeignerUserCode);
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.GetAsync("api/RecruitJob/GetApplyForJobById?applyJobCode=999999").Refused());
            // True because the job has a submitted application; an unknown job code gives false,
            // not a refusal.
            Assert.True(await _client.GetAsync($"api/RecruitJob/IsRecJobSubmitedInApplyForJob?recruitJobCode={code}").Read<bool>());
            Assert.False(await _client.GetAsync("api/RecruitJob/IsRecJobSubmitedInApplyForJob?recruitJobCode=999999").Read<bool>());
        }

        [Fact]
        public async Task CandidateStagesInAJobAreReadAndChanged()
        {
            var (refs, code) = await AddJob();
            var (user, apply) = Apply(code, refs.Stages[0].PersonalInterviewStageCode);
            // A third stage that is not on the job, so the candidate's stage list can contain a
            // stage outside the job's own stages.
            var third = _api.Insert(new PersonalInterviewStages { Name = "Final " + code, Arabic_Name = "نهائي", NeedInvatition = true })[0];
            int u = user.ForeignerUserCode, s0 = refs.Stages[0].PersonalInterviewStageCode, s1 = refs.Stages[1].PersonalInterviewStageCode, s2 = third.PersonalInterviewStageCode;
            // The candidate already has a result for s0; the row for s2 has none, so s2 is the
            // candidate's open stage.
            _api.Insert(new JobApplyingStages { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s0, TestResult = 1 },
                new JobApplyingStages { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s2 });
            // The candidate's planned path is s0 at step 1, then s2 at step 2.
            _api.Insert(new ForeignerJobStage { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s0, StepNumber = 1, UserCodeResponsibleInterview = "1" },
                new ForeignerJobStage { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s2, StepNumber = 2 });

            Assert.Equal(u, (await _client.GetAsync($"api/RecruitJobStages/GetForeignerUserByRecruitJobCode?recruitJobCode={code}").Read<List<ForeignerUserListDto>>()).Single().ForeignerUserCode);
            var stages = await _client.GetAsync($"api/RecruitJobStages/GetForeignerJobStagesSearch?recruitJobCode={code}&foreignerUserCode={u}").Read<List<ForeignerJobStagesDto>>();
            // The search marks s0 as unchangeable because it has a result and s2 as changeable. s1
            // is listed but not selected.
            Assert.True(stages.Single(s => s.PersonalInterviewStageCode == s0).CantChange);
            Assert.Equal((third.Name, false), (stages.Single(s => s.PersonalInterviewStageCode == s2).PersonalInterviewStageName, stages.Single(s => s.PersonalInterviewStageCode == s2).CantChange));
            Assert.False(stages.Single(s => s.PersonalInterviewStageCode == s1).IsSelected);

            // Sends s0 and s1 as the new path. The stored stages become s0 then s1, the
            // application moves to s1, and the open applying-stage row becomes s1 with one detail
            // row.
            await _client.PostAsJsonAsync("api/RecruitJobStages/UpdateForeignerJobStages", new[]
            {
                new ForeignerJobStagesDto { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s0, StepNumber = 1, CantChange = true },
                new ForeignerJobStagesDto { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s1, StepNumber = 2, UserCodeResponsibleInterview = "2" },
            }).Read<List<ForeignerJobStagesDto>>();
            Assert.Equal(new[] { s0, s1 }, _api.Query(c => c.ForeignerJobStages.Where(p => p.RecruitJobCode == code).OrderBy(p => p.StepNumber).Select(p => p.PersonalInterviewStageCode).ToArray()));
            Assert.Equal(s1, _api.Query(c => c.ApplyForJobs.Find(apply.ApplyForJobCode).PersonalInterviewStageCode));
            // Single expects exactly one applying-stage row without a result after the update.
            var current = _api.Query(c => c.JobApplyingStages.Where(p => p.RecruitJobCode == code && p.TestResult == null).Select(p => new { p.PersonalInterviewStageCode, Details = p.JobApplyingStageDetails.Count }).Single());
            Assert.Equal((s1, 1), (current.PersonalInterviewStageCode, current.Details));

            // Gives every applying-stage row a result, so the next update has no open row to
            // reuse.
            _api.Query(c => c.JobApplyingStages.Where(p => p.RecruitJobCode == code).ExecuteUpdate(p => p.SetProperty(x => x.TestResult, (byte?)2)));
            await _client.PostAsJsonAsync("api/RecruitJobStages/UpdateForeignerJobStages", new[] { new ForeignerJobStagesDto { RecruitJobCode = code, ForeignerUserCode = u, PersonalInterviewStageCode = s2, StepNumber = 1 } }).Read<List<ForeignerJobStagesDto>>();
            // After the single-stage update with s2, exactly one row without a result exists
            // again, and it is for s2.
            Assert.Equal(s2, _api.Query(c => c.JobApplyingStages.Single(p => p.RecruitJobCode == code && p.TestResult == null)).PersonalInterviewStageCode);
        }

        [Fact]
        public async Task ResponsibilityForEvaluationIsToggled()
        {
            // The tag goes into both the user name and the display name, so a quick search and a
            // user-name filter each find only this user.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var group = _api.Insert(new SecurityGroup { Name = "Group " + tag, Arabic_Name = "مجموعة" })[0];
            var user = _api.Insert(new SecurityUser { UserName = "user" + tag, Name = "User " + tag, Arabic_Name = "مستخدم", SecurityGroupCode = group.SecurityGroupCode, IsActive = true })[0];
            var search = new { isQuickSearch = true, srchQuickSearch = tag, pagingRequest = new { pageNumber = 1, pageSize = 10 } };

            // A new user shows its name and group name and is not yet responsible for interviews.
            var found = (await _client.PostAsJsonAsync("api/ResponsibleForEvaluationStages/GetAllSearch", search).Read<PagingResult<ResponsibleForEvaluationStagesDto>>()).Items.Single();
            Assert.Equal((user.Name, group.Name, false), (found.Name, found.SecurityGroupName, found.RecruitResponsibleInterview));

            // isChecked sets the user's flag; true sets it here and false clears it again below.
            await _client.PutAsJsonAsync("api/ResponsibleForEvaluationStages", new { userCode = user.SecurityUserCode, isChecked = true }).Read<int>();
            Assert.True(_api.Query(c => c.SecurityUser.Find(user.SecurityUserCode).RecruitResponsibleInterview));
            // With the flag set, filtering on srchRecruitResponsibleInterview = 1 and the tagged
            // user name finds exactly this user.
            var responsible = await _client.PostAsJsonAsync("api/ResponsibleForEvaluationStages/GetAllSearch", new { srchRecruitResponsibleInterview = 1, srchUserName = tag, pagingRequest = new { pageNumber = 1, pageSize = 10 } }).Read<PagingResult<ResponsibleForEvaluationStagesDto>>();
            Assert.Equal(user.SecurityUserCode, responsible.Items.Single().SecurityUserCode);
            await _client.PutAsJsonAsync("api/ResponsibleForEvaluationStages", new { userCode = user.SecurityUserCode, isChecked = false }).Read<int>();
            Assert.False(_api.Query(c => c.SecurityUser.Find(user.SecurityUserCode).RecruitResponsibleInterview));
            // Switching an unknown user code is refused with NotExistdata.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.PutAsJsonAsync("api/ResponsibleForEvaluationStages", new { userCode = 999999, isChecked = true }).Refused());
        }
    }
}
