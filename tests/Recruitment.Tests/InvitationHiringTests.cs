/*
 * Walks one candidate through the interview pipeline over HTTP: the search for candidates awaiting
 * an invitation, sending it, scheduling manager slots, saving interview results stage by stage,
 * then making, editing and cancelling a job offer, and finally recording the hire. NewScenario
 * builds a fresh set of rows per test, keyed by a random tag, and PassedScenario runs that set
 * through both stages. Outcomes are checked through the API, through direct queries, and through
 * the mail files that Mails reads from the fixture's pickup folder and Body decodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using Models.Recruitment.Resource;
using Xunit;

namespace Recruitment.Tests
{
    [Collection("api")]
    public class InvitationHiringTests
    {
        private readonly ApiFixture _api;
        /// <summary>
        /// One client per test class instance, acting as user code 1 for every request.
        /// </summary>
        private readonly HttpClient _client;

        public InvitationHiringTests(ApiFixture api)
        {
            _api = api;
            _client = api.Client();
        }

        private class Scenario
        {
            /// <summary>
            /// The random tag in every name and address of the scenario. Mails and rows are told
            /// apart from those of other tests by it.
            /// </summary>
            public string Key;
            /// <summary>
            /// Applying is the stage-1 JobApplyingStages row, Evaluation1 the stage-1 parameter
            /// link, and Manager and Hr are SecurityUser codes.
            /// </summary>
            public int Job, Candidate, Apply, Stage1, Stage2, Applying, Manager, Hr, Evaluation1;
        }

        // A recruit job with two invitation stages, one candidate who applied and is at stage 1, awaiting the invitation.
        private async Task<Scenario> NewScenario(bool secondNeedsInvitation = true)
        {
            var s = new Scenario { Key = Guid.NewGuid().ToString("N").Substring(0, 8) };
            var country = _api.Insert(new Country { Name = "Country " + s.Key })[0];
            var city = _api.Insert(new City { Name = "City " + s.Key, CountryCode = country.CountryCode })[0];
            var site = _api.Insert(new WorkSite { Name = "Site " + s.Key, CountryCode = country.CountryCode, CityCode = city.CityCode })[0];
            var category = _api.Insert(new JobCategory { Name = "Category " + s.Key, IsActive = true })[0];
            _api.Insert(new Position { PositionCode = "P" + s.Key, Name = "Accountant " + s.Key, Arabic_Name = "محاسب" });
            // The first user is the interviewer named on both candidate stages; the second is the
            // HR user given general type 201 below.
            var users = _api.Insert(new SecurityUser { Name = "Manager " + s.Key, Email = $"mgr{s.Key}@example.com", IsActive = true },
                new SecurityUser { Name = "HR " + s.Key, Email = $"hr{s.Key}@example.com", IsActive = true });
            (s.Manager, s.Hr) = (users[0].SecurityUserCode, users[1].SecurityUserCode);
            var candidate = _api.Insert(new ForeignerUser { Name = "Sara " + s.Key, Email = $"sara{s.Key}@example.com" })[0];
            s.Candidate = candidate.ForeignerUserCode;
            _api.Insert(new RecruitEmployee { ForeignerUserCode = s.Candidate, GenderCode = 2, CountryCode = country.CountryCode, CityCode = city.CityCode });
            var stages = new List<int>();
            // Stage 1 always needs an invitation; stage 2 needs one only when
            // secondNeedsInvitation is true. The @Model placeholders in the body stay as text
            // until an invitation is sent.
            foreach (var n in new[] { 1, 2 })
                stages.Add((await _client.PostAsJsonAsync("api/JobApplySteps", new
                {
                    name = $"Stage{n} {s.Key}", arabic_Name = $"مرحلة{n} {s.Key}", subject = $"Invitation {n}", needInvatition = n == 1 || secondNeedsInvitation,
                    body = "Dear @Model.CandidateName, stage @Model.StageNumber of @Model.StageCount on @Model.InvitationDate @Model.FromTime. @Model.Notes"
                }).Read<PersonalInterviewStagesDto>()).PersonalInterviewStageCode.Value);
            (s.Stage1, s.Stage2) = (stages[0], stages[1]);
            var parameter = await _client.PostAsJsonAsync("api/EvaluationParameter", new { name = "Communication " + s.Key, arabic_Name = "تواصل " + s.Key, parameterTypeCode = 1, maxValueDegree = 10, isActive = true }).Read<EvaluationParameterDto>();
            // Links the parameter to both stages, but only stage 1's link code is kept. SaveResult
            // grades with that link.
            var links = _api.Insert(new EvaluationInterviewStage { EvaluationParameterCode = parameter.EvaluationParameterCode, PersonalInterviewStageCode = s.Stage1 },
                new EvaluationInterviewStage { EvaluationParameterCode = parameter.EvaluationParameterCode, PersonalInterviewStageCode = s.Stage2 });
            s.Evaluation1 = links[0].EvaluationInterviewStageCode;
            // General type 201 matches the job posted next; the HR mail in the hiring test is
            // expected to reach this user.
            _api.Insert(new SecUserGeneralType { SecurityUserCode = s.Hr, GeneralTypeCode = 201 });
            s.Job = (await _client.PostAsJsonAsync("api/RecruitJob", new { positionCode = "P" + s.Key, jobCategoryCode = category.JobCategoryCode, workSiteCode = site.WorkSiteCode, genderCode = 2, generalTypeCode = 201, status = 1, isActive = true }).Read<RecruitJobDto>()).RecruitJobCode.Value;
            // The application is already submitted, graded 70 and sitting at stage 1.
            s.Apply = _api.Insert(new ApplyForJob { RecruitJobCode = s.Job, ForeignerUserCode = s.Candidate, IsSubmitted = true, TotalGrade = 70, PersonalInterviewStageCode = s.Stage1 })[0].ApplyForJobCode;
            // One ForeignerJobStage per step sets the order, stage 1 then stage 2, each with the
            // manager's code stored as text.
            _api.Insert(new ForeignerJobStage { RecruitJobCode = s.Job, ForeignerUserCode = s.Candidate, PersonalInterviewStageCode = s.Stage1, StepNumber = 1, UserCodeResponsibleInterview = s.Manager.ToString() },
                new ForeignerJobStage { RecruitJobCode = s.Job, ForeignerUserCode = s.Candidate, PersonalInterviewStageCode = s.Stage2, StepNumber = 2, UserCodeResponsibleInterview = s.Manager.ToString() });
            // SendInvetation true marks this stage row as awaiting an invitation, which the
            // invitation search with srchInvetationSent selects.
            s.Applying = _api.Insert(new JobApplyingStages { RecruitJobCode = s.Job, ForeignerUserCode = s.Candidate, PersonalInterviewStageCode = s.Stage1, SendInvetation = true })[0].JobApplyingStageCode;
            return s;
        }

        /// <summary>
        /// The folder exists only after the first mail is written, hence the empty array. Every
        /// test writes to the same folder, so filtering on the tagged address is what isolates one
        /// scenario's mails.
        /// </summary>
        private string[] Mails(string address) =>
            Directory.Exists(_api.MailFolder) ? Directory.GetFiles(_api.MailFolder).Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray() : new string[0];

        /// <summary>
        /// Takes the text after the last blank line, trims each line and joins the lines up to the
        /// first MIME boundary ("--"). It then decodes the result as base64 UTF-8, so a body
        /// wrapped over several lines is rejoined before decoding.
        /// </summary>
        private static string Body(string mail) =>
            Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(mail.Split("\r\n\r\n")[^1].Split('\n').Select(l => l.Trim()).TakeWhile(l => !l.StartsWith("--")))));

        /// <summary>
        /// Filters on the scenario's job and on stages flagged for invitation, first page of 10.
        /// </summary>
        private object Search(Scenario s) => new { srchRecruitJobCode = s.Job, srchInvetationSent = true, pagingRequest = new { pageNumber = 1, pageSize = 10 } };

        /// <summary>
        /// Loads the invitation form for the stage row, fills in mail sending, date, time, notes
        /// and notification URL, and posts it back. The returned DTO holds the rendered mail text.
        /// </summary>
        private async Task<JobApplyingStageDetailDto> Invite(Scenario s, int applying, int stage)
        {
            var model = await _client.GetAsync($"api/CandidateInvitation/GetSendInvitation?jobApplyingStageCode={applying}&personalInterviewStageCode={stage}&userCode={s.Candidate}").Read<JobApplyingStageDetailDto>();
            (model.SentByEmail, model.InvitationDate, model.FromTime, model.Notes, model.NotificationUrl) = (true, new DateTime(2027, 1, 10), TimeSpan.FromHours(10), "Bring your ID", "/Recruitment/InterviewResult/Index");
            return await _client.PostAsJsonAsync("api/CandidateInvitation/PostSendInvitation", model).Read<JobApplyingStageDetailDto>();
        }

        [Fact]
        public async Task InvitationMailsCandidateAndNotifiesStageManagers()
        {
            var s = await NewScenario();
            var found = await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidateInvitationSearch", Search(s)).Read<PagingResult<JobApplyingStagesDto>>();
            Assert.Equal("Sara " + s.Key, Assert.Single(found.Items).CandidateNmae);

            var form = await _client.GetAsync($"api/CandidateInvitation/GetSendInvitation?jobApplyingStageCode={s.Applying}&personalInterviewStageCode={s.Stage1}&userCode={s.Candidate}").Read<JobApplyingStageDetailDto>();
            Assert.Equal("Invitation 1", form.EmailSubject);
            // The form returns the template unrendered; placeholders are replaced only when the
            // invitation is sent.
            Assert.StartsWith("Dear @Model.CandidateName", form.EmailContent);
            // The creation date comes in Hijri form, a year starting with 14 followed by month and
            // day, separated by slashes.
            Assert.Matches(@"^14\d\d/\d\d/\d\d$", form.CreationDateHijri);

            var sent = await Invite(s, s.Applying, s.Stage1);
            // Traced from the template: CandidateName is the tagged name, StageNumber 1 of
            // StageCount 2, the date and 10:00 come from Invite, and Notes is "Bring your ID".
            Assert.Equal($"Dear Sara {s.Key}, stage 1 of 2 on 2027-01-10 10:00. Bring your ID", sent.EmailContent);
            Assert.Equal($"Dear Sara {s.Key}, stage 1 of 2 on 2027-01-10 10:00. Bring your ID", Body(Assert.Single(Mails($"sara{s.Key}@example.com"))));
            Assert.Single(Mails($"mgr{s.Key}@example.com"));
            // Sending clears SendInvetation and moves the notes onto the detail row. The manager's
            // notification points at the application.
            Assert.False(_api.Query(c => c.JobApplyingStages.Single(p => p.JobApplyingStageCode == s.Applying).SendInvetation));
            Assert.Equal("Bring your ID", _api.Query(c => c.JobApplyingStageDetails.Single(p => p.JobApplyingStageCode == s.Applying).Notes));
            Assert.Equal(s.Apply, _api.Query(c => c.Notifications.Single(p => p.UserCode == s.Manager)).ApplyForJobCode);

            // Sending to the manager sets SendToManger, adds a second notification and a second
            // mail for the manager, and leaves nothing awaiting invitation, so the search is
            // refused.
            await _client.PostAsync($"api/CandidateInvitation/UpdateJobApplyingStageSendToManger?jobApplyingStageCode={s.Applying}", null).Read<int>();
            Assert.True(_api.Query(c => c.JobApplyingStages.Single(p => p.JobApplyingStageCode == s.Applying).SendToManger));
            Assert.Equal(2, _api.Query(c => c.Notifications.Count(p => p.UserCode == s.Manager)));
            Assert.Equal(2, Mails($"mgr{s.Key}@example.com").Length);
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidateInvitationSearch", Search(s)).Refused());
        }

        [Fact]
        public async Task UserBranchesMarkThoseOfTheJob()
        {
            var s = await NewScenario();
            var branches = _api.Insert(new Branch { Name = "A " + s.Key }, new Branch { Name = "B " + s.Key });
            // The HR user belongs to branches A and B, while the job is tied only to B.
            _api.Insert(new SecurityUserBranch { SecurityUserCode = s.Hr, BranchCode = branches[0].BranchId }, new SecurityUserBranch { SecurityUserCode = s.Hr, BranchCode = branches[1].BranchId });
            _api.Insert(new RecruitJobBranch { RecruitJobCode = s.Job, BranchId = branches[1].BranchId });
            var list = await _api.Client(s.Hr).GetAsync($"api/CandidateInvitation/GetSecurityUserBranchForReqJob?recruitJobCode={s.Job}").Read<List<SecurityUserClientBranchDto>>();
            // Ordered by id, A then B, so only B is marked as the job's branch. The manager
            // belongs to no branch, so their list is empty.
            Assert.Equal(new[] { false, true }, list.OrderBy(p => p.BranchId).Select(p => p.IsSelectInRecruitJob));
            Assert.Empty(await _api.Client(s.Manager).GetAsync($"api/CandidateInvitation/GetSecurityUserBranchForReqJob?recruitJobCode={s.Job}").Read<List<SecurityUserClientBranchDto>>());
        }

        [Fact]
        public async Task ManagerScheduleIsTakenByTheInvitation()
        {
            var s = await NewScenario();
            // The config row is shared by every test, so its value is kept here for the finally
            // block to restore.
            var config = _api.Query(c => c.ConfigParameter.Single(p => p.ConfigKey == "Rec_ManagerScheduleInterviews"));
            // The candidate is listed for interview scheduling after the stage has been sent to
            // the manager.
            await _client.PostAsync($"api/CandidateInvitation/UpdateJobApplyingStageSendToManger?jobApplyingStageCode={s.Applying}", null).Read<int>();
            var search = new { srchRecruitJobCode = s.Job, pagingRequest = new { pageNumber = 1, pageSize = 10 } };
            Assert.Equal(s.Apply, Assert.Single((await _client.PostAsJsonAsync("api/InterviewSchedule/GetCandidatesForInterviewSchedule", search).Read<PagingResult<CandidateApplyingStagesDto>>()).Items).ApplyForJobCode);
            // Two offered slots; the day-2 slot at 12:00 is picked below.
            await _client.PostAsJsonAsync("api/InterviewSchedule/SaveInterviewSchedule", new[]
            {
                new InterviewScheduleDto { JobApplyingStageCode = s.Applying, Date = new DateTime(2027, 2, 1), FromTime = TimeSpan.FromHours(9) },
                new InterviewScheduleDto { JobApplyingStageCode = s.Applying, Date = new DateTime(2027, 2, 2), FromTime = TimeSpan.FromHours(12) }
            }).Read<int>();
            var view = await _client.GetAsync($"api/InterviewSchedule/GetInterviewSchedule?jobApplyingStageCode={s.Applying}").Read<InterviewScheduleViewDataDto>();
            Assert.Equal(2, view.InterviewScheduleList.Count);
            try
            {
                // With the flag on, the invitation takes its date and time from the chosen slot,
                // and that slot is marked IsSelected.
                _api.Query(c => { c.ConfigParameter.Find(config.ConfigParameterCode).ConfigValue = "True"; return c.SaveChanges(); });
                var model = await _client.GetAsync($"api/CandidateInvitation/GetSendInvitation?jobApplyingStageCode={s.Applying}&personalInterviewStageCode={s.Stage1}&userCode={s.Candidate}").Read<JobApplyingStageDetailDto>();
                model.InterviewScheduleCode = model.InterviewScheduleList.Single(p => p.Date.Day == 2).InterviewScheduleCode;
                var sent = await _client.PostAsJsonAsync("api/CandidateInvitation/PostSendInvitation", model).Read<JobApplyingStageDetailDto>();
                Assert.Equal((new DateTime(2027, 2, 2), TimeSpan.FromHours(12)), (sent.InvitationDate.Value, sent.FromTime.Value));
                Assert.Equal(new DateTime(2027, 2, 2), _api.Query(c => c.JobApplyingStageDetails.Single(p => p.JobApplyingStageCode == s.Applying).InvitationDate));
                Assert.True(_api.Query(c => c.InterviewSchedules.Single(p => p.InterviewScheduleCode == model.InterviewScheduleCode).IsSelected));
            }
            finally
            {
                // Restored even when an assertion fails, so other tests see the original value.
                _api.Query(c => { c.ConfigParameter.Find(config.ConfigParameterCode).ConfigValue = config.ConfigValue; return c.SaveChanges(); });
            }
        }

        /// <summary>
        /// Fetches the stage detail, sets the result (1 unless given) and the candidate, adds one
        /// evaluation grade on the stage-1 link and one text file, then posts it back.
        /// </summary>
        private async Task SaveResult(Scenario s, int applying, string grade, byte result = 1)
        {
            var detail = await _client.PostAsync($"api/InterviewResult/GetJobApplyingStageById?jobApplyingStageCode={applying}", null).Read<JobApplyingStageDetailDto>();
            (detail.ResultStatus, detail.ForeignerUserCode) = (result, s.Candidate);
            detail.JobApplyingStageEvaluations = new List<JobApplyingStageEvaluationDto> { new JobApplyingStageEvaluationDto { EvaluationInterviewStageCode = s.Evaluation1, ParameterValue = grade } };
            // The file text "Notes " plus the grade lets GetInterviewDetails be checked by
            // content, for example "Notes 8".
            detail.Rec_JobApplyingStageFiles = new List<JobApplyingStageFilesDto> { new JobApplyingStageFilesDto { FileName = "notes.txt", Content = Encoding.UTF8.GetBytes("Notes " + grade) } };
            await _client.PostAsJsonAsync("api/InterviewResult/SaveInterviewResult", detail).Read<JobApplyingStageDetailDto>();
        }

        /// <summary>
        /// Both stages are invited and saved with result 1. NewScenario makes no stage-2 row;
        /// saving stage 1's result creates it, which is why it is looked up afterwards.
        /// </summary>
        private async Task<Scenario> PassedScenario()
        {
            var s = await NewScenario();
            await Invite(s, s.Applying, s.Stage1);
            await SaveResult(s, s.Applying, "8");
            var next = _api.Query(c => c.JobApplyingStages.Single(p => p.RecruitJobCode == s.Job && p.PersonalInterviewStageCode == s.Stage2)).JobApplyingStageCode;
            await Invite(s, next, s.Stage2);
            await SaveResult(s, next, "9");
            return s;
        }

        [Fact]
        public async Task InterviewResultGradesAndMovesToNextStage()
        {
            var s = await NewScenario();
            await Invite(s, s.Applying, s.Stage1);
            var search = new { srchRecruitJobCode = s.Job, pagingRequest = new { pageNumber = 1, pageSize = 10 } };
            // After the invitation, the stage row is listed for results.
            Assert.Equal(s.Applying, Assert.Single((await _client.PostAsJsonAsync("api/InterviewResult/GetCandidatesForInterviewResult", search).Read<PagingResult<CandidateApplyingStagesDto>>()).Items).JobApplyingStageCode);
            await SaveResult(s, s.Applying, "8");

            var result = await _client.GetAsync($"api/InterviewResult/GetInvitationResult?jobApplyingStageCode={s.Applying}&userCode={s.Candidate}&personalInterviewStageCode={s.Stage1}&recruitJobCode={s.Job}").Read<InvitationResultDataDto>();
            Assert.Equal("8", Assert.Single(result.JobApplyingStageEvaluationLst).ParameterValue);
            Assert.Equal("Accountant " + s.Key, result.JobName);
            var details = await _client.GetAsync($"api/InterviewResult/GetInterviewDetails?jobApplyingStageCode={s.Applying}&foreignerUserCode={s.Candidate}&personalInterviewStageCode={s.Stage1}&recruitJobCode={s.Job}").Read<InterviewDetailslDto>();
            Assert.Equal("Notes 8", Encoding.UTF8.GetString(Assert.Single(details.JobApplyingStageFiles).Content));
            Assert.Equal("8", Assert.Single(Assert.Single(details.JobApplyingStageDetails).JobApplyingStageEvaluations).ParameterValue);

            // Saving stage 1's result opened a stage-2 row awaiting invitation and moved the
            // application to stage 2. It also mailed the candidate with the stage-1 subject and a
            // congratulations body.
            var next = _api.Query(c => c.JobApplyingStages.Single(p => p.RecruitJobCode == s.Job && p.PersonalInterviewStageCode == s.Stage2));
            Assert.True(next.SendInvetation);
            Assert.Equal(s.Stage2, _api.Query(c => c.ApplyForJobs.Find(s.Apply)).PersonalInterviewStageCode);
            Assert.Contains(Mails($"sara{s.Key}@example.com"), m => m.Contains("Subject: Invitation 1") && Body(m).Contains("congratulations"));

            await Invite(s, next.JobApplyingStageCode, s.Stage2);
            // Stage 2 is saved with result 2, and PassedStages is expected to read 2 afterwards.
            await SaveResult(s, next.JobApplyingStageCode, "2", 2);
            Assert.Equal((byte)2, _api.Query(c => c.ApplyForJobs.Find(s.Apply)).PassedStages);
            // Code 0 matches no stage row and is refused.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.PostAsync("api/InterviewResult/GetJobApplyingStageById?jobApplyingStageCode=0", null).Refused());
        }

        [Fact]
        public async Task ResultBeforeStageWithoutInvitationNotifiesItsManagers()
        {
            var s = await NewScenario(false);
            await Invite(s, s.Applying, s.Stage1);
            await SaveResult(s, s.Applying, "7");
            // Because stage 2 needs no invitation, its row opens without the flag. Its detail row
            // is created at once by user 1 with today's date in both calendars, and its manager
            // gets a notification from user 1 and a "Candidate interview" mail.
            var next = _api.Query(c => c.JobApplyingStages.Single(p => p.RecruitJobCode == s.Job && p.PersonalInterviewStageCode == s.Stage2));
            Assert.False(next.SendInvetation);
            var opened = _api.Query(c => c.JobApplyingStageDetails.Single(p => p.JobApplyingStageCode == next.JobApplyingStageCode));
            Assert.Equal((1, DateTime.Today, DALTATO.DateUtilities.DateTimeUtilities.ConvertDateToHijri(DateTime.Today)), (opened.CreatedBy, opened.CreationDate.Date, opened.CreationDateHijri));
            Assert.Equal(1, _api.Query(c => c.Notifications.Single(p => p.UserCode == s.Manager && p.PersonalInterviewStageCode == s.Stage2)).FromUserCode);
            Assert.Contains(Mails($"mgr{s.Key}@example.com"), m => m.Contains("Subject: Candidate interview"));
        }

        [Fact]
        public async Task JobOfferIsSavedEditedAndCancelled()
        {
            var s = await PassedScenario();
            // This second scenario never passed its stages, so it has no offer candidates and its
            // search is refused.
            var other = await NewScenario();
            var search = new { srchRecruitJobCode = s.Job, pagingRequest = new { pageNumber = 1, pageSize = 10 } };
            Assert.Equal(s.Apply, Assert.Single((await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidatesForJobOffer", search).Read<PagingResult<RecruitJobCandidatesDto>>()).Items).ApplyForJobCode);
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidatesForJobOffer", new { srchRecruitJobCode = other.Job, pagingRequest = new { pageNumber = 1, pageSize = 10 } }).Refused());

            var group = await _client.PostAsJsonAsync("api/JobOfferParameterGroup", new { name = "Salary " + s.Key, arabic_Name = "راتب " + s.Key }).Read<JobOfferParameterGroupDto>();
            var parameter = await _client.PostAsJsonAsync("api/JobOfferParameter", new { jobOfferParameterGroupCode = group.JobOfferParameterGroupCode, name = "Basic " + s.Key, arabic_Name = "أساسي " + s.Key, parameterType = 1, orderNo = 1, isActive = true }).Read<JobOfferParameterDto>();
            // The parameter is created through the API but tied to the job directly in the
            // database.
            _api.Insert(new RecruitJobOfferParameter { RecruitJobCode = s.Job, JobOfferParameterCode = parameter.JobOfferParameterCode.Value });
            Assert.Equal("Basic " + s.Key, Assert.Single(await _client.GetAsync($"api/CandidateInvitation/GetJobOfferParameters?recruitJobCode={s.Job}").Read<List<RecruitJobOfferParameterDto>>()).Name);
            var data = await _client.GetAsync($"api/CandidateInvitation/GetCandidateJobOfferData?recruitJobCode={s.Job}&foreignerUserCode={s.Candidate}").Read<CandidateJobOfferDataDto>();
            // The serial number is expected to read 1 before any offer is saved.
            Assert.Equal(($"sara{s.Key}@example.com", 1), (data.CandidateEmail, data.MaxSerialNumber));

            var offer = new JobOfferDto { RecruitJobCode = s.Job, ForeignerUserCode = s.Candidate, OfferStatus = 0, EmailSubject = "Offer", JobOfferDetails = { new JobOfferDetailDto { JobOfferParameterCode = parameter.JobOfferParameterCode.Value, ParameterValue = "5000" } } };
            var saved = await _client.PostAsJsonAsync("api/CandidateInvitation/SaveJobOffer", offer).Read<JobOfferDto>();
            saved.JobOfferDetails[0].ParameterValue = "6000";
            // Posting the saved DTO again keeps JobOfferCode but raises SerialNumber from 1 to 2.
            // The stored detail then shows the edited 6000.
            var edited = await _client.PostAsJsonAsync("api/CandidateInvitation/SaveJobOffer", saved).Read<JobOfferDto>();
            Assert.Equal((saved.JobOfferCode, 1, 2), (edited.JobOfferCode, saved.SerialNumber, edited.SerialNumber));
            Assert.True(_api.Query(c => c.ApplyForJobs.Find(s.Apply)).HaveOffers);
            Assert.Equal(saved.JobOfferCode, await _client.GetAsync($"api/CandidateInvitation/GetMaxJobOfferCode?recruitJobCode={s.Job}&foreignerUserCode={s.Candidate}").Read<int>());
            Assert.Equal("6000", Assert.Single(Assert.Single(await _client.GetAsync($"api/CandidateInvitation/GetJobOffer?recruitJobCode={s.Job}&foreignerUserCode={s.Candidate}").Read<List<JobOfferDto>>()).JobOfferDetails).ParameterValue);

            // Only the code and subject are sent; SendEmail becomes true and the new subject is
            // stored.
            await _client.PostAsJsonAsync("api/CandidateInvitation/UpdateJobOfferSendEmail", new JobOfferDto { JobOfferCode = saved.JobOfferCode, EmailSubject = "Your offer" }).Read<JobOfferDto>();
            var read = await _client.GetAsync($"api/CandidateInvitation/GetOfferDetailsById?jobOfferCode={saved.JobOfferCode}").Read<JobOfferDto>();
            Assert.Equal((true, "Your offer"), (read.SendEmail, read.EmailSubject));
            // Cancelling through DELETE keeps the offer row and sets its OfferStatus to Cancel.
            await _client.DeleteAsync($"api/CandidateInvitation/CancelJobOffer/{saved.JobOfferCode}").Read<int>();
            Assert.Equal((byte)OfferStatus.Cancel, _api.Query(c => c.JobOffers.Find(saved.JobOfferCode.Value)).OfferStatus);
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.GetAsync("api/CandidateInvitation/GetOfferDetailsById?jobOfferCode=0").Refused());
        }

        [Fact]
        public async Task HiringMarksCandidateAndMailsRequiredFiles()
        {
            var s = await PassedScenario();
            var search = new { srchRecruitJobCode = s.Job, pagingRequest = new { pageNumber = 1, pageSize = 10 } };
            // A new offer alone keeps the candidate off the hire list until its status is set to
            // ApprovedByCandidate directly in the database.
            var offer = await _client.PostAsJsonAsync("api/CandidateInvitation/SaveJobOffer", new JobOfferDto { RecruitJobCode = s.Job, ForeignerUserCode = s.Candidate, OfferStatus = 0 }).Read<JobOfferDto>();
            Assert.Empty((await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidatesForHire", search).Read<PagingResult<RecruitJobCandidatesDto>>()).Items);
            _api.Query(c => { c.JobOffers.Find(offer.JobOfferCode.Value).OfferStatus = (byte)OfferStatus.ApprovedByCandidate; return c.SaveChanges(); });
            Assert.Equal(s.Apply, Assert.Single((await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidatesForHire", search).Read<PagingResult<RecruitJobCandidatesDto>>()).Items).ApplyForJobCode);
            Assert.Equal(s.Apply, (await _client.GetAsync($"api/CandidateInvitation/GetByAppliedJob?recruitJobCode={s.Job}&foreignerUserCode={s.Candidate}").Read<ApplyForJobDto>()).ApplyForJobCode);

            // The required file is uploaded with its content through the API, and the hire refers
            // to it by code.
            var file = await _client.PostAsJsonAsync("api/RecruitRequiredFile", new { name = "Contract " + s.Key, arabic_Name = "عقد " + s.Key, fileName = "contract.txt", content = Encoding.UTF8.GetBytes("Contract " + s.Key), clientCode = 1, branchId = 1 }).Read<RecruitRequiredFilesDto>();
            var hiring = new HiringDetailsDto { ApplyForJobCode = s.Apply, ForeignerUserCode = s.Candidate, HireResult = true, HirinigDate = new DateTime(2027, 3, 1), Note = "Welcome" };
            hiring.Rec_HirinigRequiredFiles.Add(new HiringRequiredFilesDto { RecruitRequiredFileCode = file.RecruitRequiredFileCode.Value });
            // A positive hire returns SentEmailIsHired true and marks the application IsHired. It
            // also mails the candidate with contract.txt attached as base64 and sends the HR user
            // exactly one mail.
            Assert.True((await _client.PostAsJsonAsync("api/CandidateInvitation/SaveHiringDetails", hiring).Read<HiringDetailsDto>()).SentEmailIsHired);
            Assert.True(_api.Query(c => c.ApplyForJobs.Find(s.Apply)).IsHired);
            var mail = Assert.Single(Mails($"sara{s.Key}@example.com"), m => m.Contains("name=contract.txt"));
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Contract " + s.Key)), mail);
            Assert.Single(Mails($"hr{s.Key}@example.com"));
            var details = await _client.GetAsync($"api/CandidateInvitation/GetHiringDetails?applyForJobCode={s.Apply}").Read<HiringDetailsDto>();
            Assert.Equal(("Welcome", "contract.txt"), (details.Note, Assert.Single(details.Rec_HirinigRequiredFiles).FileName));

            // Clearing IsHired through UpdateCandidateIsHired shows up in the applied-jobs search,
            // which still lists the candidate.
            await _client.PostAsJsonAsync("api/CandidateInvitation/UpdateCandidateIsHired", new ApplyForJobDto { ApplyForJobCode = s.Apply, IsHired = false }).Read<ApplyForJobDto>();
            var applied = await _client.PostAsJsonAsync("api/CandidateInvitation/GetCandidatesAppliedJobsByRecJob", search).Read<PagingResult<ApplyForJobDto>>();
            Assert.Equal((false, "Sara " + s.Key), (Assert.Single(applied.Items).IsHired, applied.Items[0].CandidateName));
        }
    }
}
