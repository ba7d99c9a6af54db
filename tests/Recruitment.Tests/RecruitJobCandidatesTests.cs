/*
 * Integration tests for a recruitment job's candidates: reading candidates with their details,
 * questions and answers, filtering the candidate search, sending evaluation mails, and the
 * candidates-status endpoints. CandidateRows inserts that data straight into the database through
 * ApiFixture.Insert, with a random Tag in every name and email so assertions can pick out this
 * test's rows. CandidateRows.Mail finds the .eml file that the service wrote to the fixture's mail
 * folder for one address and decodes its body. Each test builds its rows, changes a few columns
 * through Query where the case needs it, then calls the endpoints with a client from the fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using Models.Recruitment.Resource;
using Xunit;

namespace Recruitment.Tests
{
    // A job (position, work site, one question) and candidates who applied to it, as other modules leave them.
    internal class CandidateRows
    {
        public RecruitJob Job;
        /// <summary>
        /// Applications are added in the order of the tuples given to Make, so Applies[i] belongs
        /// to the candidate named Cand{i} with email prefix c{i}.
        /// </summary>
        public List<ApplyForJob> Applies = new List<ApplyForJob>();
        public string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Each tuple becomes one ForeignerUser, one RecruitEmployee and one submitted ApplyForJob
        /// with that TotalGrade and SubmissionDate. The job is inserted with its position, category
        /// and work site as navigations, so those rows are created together with it. Insert returns
        /// the saved entities, so [0] is the single one passed.
        /// </summary>
        public static CandidateRows Make(ApiFixture api, params (int grade, DateTime date)[] applies)
        {
            var rows = new CandidateRows();
            // The country is inserted first, so its generated code can be set on the work site and
            // on each employee.
            var country = api.Insert(new Country { Name = "Egypt " + rows.Tag })[0];
            var site = new WorkSite { Name = "HQ", CountryCode = country.CountryCode };
            rows.Job = api.Insert(new RecruitJob { PositionNavigation = new Position { PositionCode = "P" + rows.Tag, Name = "Accountant " + rows.Tag, Arabic_Name = "محاسب" },
                JobCategoryNavigation = new JobCategory { Name = "Finance" }, WorkSiteNavigation = site, GenderCode = 1, GeneralTypeCode = 1 })[0];
            foreach (var (grade, date) in applies)
            {
                // Applies.Count is read before this applicant is added. The first tuple therefore
                // gives Cand0 and c0, the second Cand1 and c1.
                var user = new ForeignerUser { Name = $"Cand{rows.Applies.Count} {rows.Tag}", Arabic_Name = "مرشح", Email = $"c{rows.Applies.Count}.{rows.Tag}@example.com" };
                api.Insert(new RecruitEmployee { ForeignerUserNavigation = user, CountryCode = country.CountryCode, IdentityNumber = "ID" + rows.Tag });
                // The user's code is read after the employee insert, which saved the user through
                // its navigation.
                rows.Applies.Add(api.Insert(new ApplyForJob { RecruitJobCode = rows.Job.RecruitJobCode, ForeignerUserCode = user.ForeignerUserCode, IsSubmitted = true, SubmissionDate = date, TotalGrade = grade, HaveQuestion = true })[0]);
            }
            return rows;
        }

        /// <summary>
        /// The method picks the single .eml file addressed to the email in angle brackets. It
        /// splits the headers from the body at the first blank line (CRLF CRLF), base64-decodes the
        /// body as UTF-8 and returns the headers, a newline and the decoded text. Single throws if
        /// no file or more than one file matches, so each address may receive only one mail.
        /// </summary>
        public static string Mail(ApiFixture api, string email)
        {
            var mail = Directory.GetFiles(api.MailFolder, "*.eml").Select(File.ReadAllText).Single(m => m.Contains("<" + email + ">"));
            var split = mail.IndexOf("\r\n\r\n");
            return mail.Substring(0, split) + "\n" + Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(split).Trim()));
        }
    }

    [Collection("api")]
    public class RecruitJobCandidatesTests
    {
        private readonly ApiFixture _api;

        public RecruitJobCandidatesTests(ApiFixture api)
        {
            _api = api;
        }

        /// <summary>
        /// Candidates_Read is posted without the "api/" prefix that the lookup routes use.
        /// </summary>
        private Task<HttpResponseMessage> Read(HttpClient client, object search) => client.PostAsJsonAsync("RecruitJobCandidates/Candidates_Read", search);

        [Fact]
        public async Task CandidatesOfAJobAreReadWithTheirDetailsQuestionsAndAnswers()
        {
            // Two applicants with grades 7 and 9.
            var rows = CandidateRows.Make(_api, (7, new DateTime(2026, 1, 5)), (9, new DateTime(2026, 1, 6)));
            // Query takes a function with a result, so the job's GenderCode is cleared and the
            // SaveChanges count is returned.
            _api.Query(c => { c.RecruitJobs.Find(rows.Job.RecruitJobCode).GenderCode = null; return c.SaveChanges(); });
            // One multi-choice template with a single answer backs two job questions, graded 5 and
            // 4.
            var template = new QuestionTemplate { QuestionTypeCode = 5, QuestionKind = 1, QuestionDescription = "Years?", IsActive = true,
                MultiChoiceAnswers = { new MultiChoiceAnswer { AnswerDescription = "Over five", IsTrue = true } } };
            var questions = _api.Insert(new RecruitJobQuestion { RecruitJobCode = rows.Job.RecruitJobCode, QuestionTemplateNavigation = template, QuestionGrade = 5 },
                new RecruitJobQuestion { RecruitJobCode = rows.Job.RecruitJobCode, QuestionTemplateNavigation = template, QuestionGrade = 4 });
            var first = rows.Applies[0];
            // Only the first candidate answers, and only the first question.
            _api.Insert(new RecruitJobAnswer { RecruitJobCode = rows.Job.RecruitJobCode, RecruitJobQuestionCode = questions[0].RecruitJobQuestionCode, ForeignerUserCode = first.ForeignerUserCode, AnswerValue = "Over five", AnswerGrade = 5 });
            var client = _api.Client();
            var job = rows.Job.RecruitJobCode;

            var all = await client.GetAsync("RecruitJobCandidates").Read<List<RecruitJobCandidatesDto>>();
            var read = await Read(client, new { srchRecruitJobCode = job }).Read<PagingResult<RecruitJobCandidatesDto>>();
            var details = await client.GetAsync($"RecruitJobCandidates/GetCandidateDetails?id={first.ForeignerUserCode}").Read<RecruitEmployeeDto>();
            var questionList = await client.GetAsync($"RecruitJobCandidates/GetLstRecruitJobQuestion?recruitJobCode={job}").Read<List<RecruitJobQuestionWithNavDto>>();
            var answers = await client.GetAsync($"RecruitJobCandidates/GetLstRecruitJobAnswer?foreignerUserCode={first.ForeignerUserCode}&recruitJobCode={job}").Read<List<RecruitJobAnswerDto>>();

            Assert.Equal(2, all.Count(c => c.RecruitJobCode == job));
            Assert.Equal(new[] { "Cand0 " + rows.Tag, "Cand1 " + rows.Tag }, read.Items.Select(c => c.CandidateNmae).OrderBy(n => n));
            Assert.All(read.Items, c => Assert.Equal("Accountant " + rows.Tag, c.JobPositionName));
            Assert.Equal(("Cand0 " + rows.Tag, "Egypt " + rows.Tag), (details.Name, details.CountryName));
            // The highest TotalGrade among this job's applicants, 7 and 9, is 9.
            Assert.Equal(9, await client.GetAsync($"RecruitJobCandidates/GetMaxTotalGrade?recruitJobCode={job}").Read<int>());
            Assert.Equal(2, questionList.Count);
            // Both questions use the same template, so index 0 has the answer "Over five" whatever
            // order the list comes in.
            Assert.Equal("Over five", questionList[0].QuestionTemplate.LstMultiChoiceAnswerModel.Single().AnswerDescription);
            Assert.Equal(5, answers.Single().AnswerGrade);
            Assert.Equal("Accountant " + rows.Tag, await client.GetStringAsync($"RecruitJobCandidates/GetJobName?recruitJobCode={job}"));
            // The query parameter named recruitJobCode carries the first candidate's
            // ForeignerUserCode here.
            Assert.Equal("Cand0 " + rows.Tag, await client.GetStringAsync($"RecruitJobCandidates/GetCandidateName?recruitJobCode={first.ForeignerUserCode}"));
        }

        [Fact]
        public async Task SearchFiltersByDatesStatusAndResponsibleUser()
        {
            // Three applicants on three consecutive days, with grades 7, 9 and 8.
            var rows = CandidateRows.Make(_api, (7, new DateTime(2026, 1, 5)), (9, new DateTime(2026, 1, 6)), (8, new DateTime(2026, 1, 7)));
            _api.Query(ctx =>
            {
                // Only the third application gets EvaluationStatus 1. The job's responsible
                // evaluators are set to the list "3,5".
                ctx.ApplyForJobs.Find(rows.Applies[2].ApplyForJobCode).EvaluationStatus = 1;
                ctx.RecruitJobs.Find(rows.Job.RecruitJobCode).UserCodeResponsibleEvaluation = "3,5";
                return ctx.SaveChanges();
            });
            var client = _api.Client();
            var job = rows.Job.RecruitJobCode;
            async Task<int[]> Codes(object search) => (await Read(client, search).Read<PagingResult<RecruitJobCandidatesDto>>()).Items.Select(c => c.ApplyForJobCode).OrderBy(c => c).ToArray();

            // The from-date is the second application's date, which also covers the third. The
            // third has EvaluationStatus 1 and only the second is expected, so a search without
            // srchEvaluationStatus leaves the evaluated application out. User 5 appears in "3,5".
            Assert.Equal(new[] { rows.Applies[1].ApplyForJobCode }, await Codes(new { srchRecruitJobCode = job, strUserCode = "5", srchFromDate = "2026-01-06" }));
            // The to-date is the first application's date, so only the first is returned for user
            // 3.
            Assert.Equal(new[] { rows.Applies[0].ApplyForJobCode }, await Codes(new { srchRecruitJobCode = job, strUserCode = "3", srchToDate = "2026-01-05" }));
            Assert.Equal(new[] { rows.Applies[2].ApplyForJobCode }, await Codes(new { srchRecruitJobCode = job, strUserCode = "5", srchEvaluationStatus = 1 }));
            // User 4 is not in "3,5", so the search is refused with NotExistdata.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await Read(client, new { srchRecruitJobCode = job, strUserCode = "4" }).Refused());
        }

        [Fact]
        public async Task EvaluationMailGoesToTheCandidateWithTheTemplateOfTheGeneralType()
        {
            var rows = CandidateRows.Make(_api, (7, DateTime.Today), (9, DateTime.Today));
            // This template's GeneralTypeCode matches the generalTypeCode sent with the rejection.
            // Its body fills @Model.CandidateName with the candidate's name.
            _api.Insert(new EmailTemplate { EmailTemplateTypeCode = 332, GeneralTypeCode = 209, Subject = "Regret " + rows.Tag, Body = "Sorry @Model.CandidateName" });
            var client = _api.Client();
            var (accepted, rejected) = (rows.Applies[0], rows.Applies[1]);

            // The accepted send has no generalTypeCode. Its mail is expected to carry an accepted
            // subject and text that do not come from the template inserted above.
            await client.PostAsync($"RecruitJobCandidates/SentEmailRecruitEvaluation?foreignerUserCode={accepted.ForeignerUserCode}&applyForJobCode={accepted.ApplyForJobCode}&evaluationStatus=1", null).Read<int>();
            await client.PostAsync($"RecruitJobCandidates/SentEmailRecruitEvaluation?foreignerUserCode={rejected.ForeignerUserCode}&applyForJobCode={rejected.ApplyForJobCode}&generalTypeCode=209&evaluationStatus=0", null).Read<int>();

            var acceptedMail = CandidateRows.Mail(_api, $"c0.{rows.Tag}@example.com");
            Assert.Contains("Subject: Your application was accepted", acceptedMail);
            Assert.Contains($"Dear Cand0 {rows.Tag}, your application has been accepted.", acceptedMail);
            var rejectedMail = CandidateRows.Mail(_api, $"c1.{rows.Tag}@example.com");
            Assert.Contains("Subject: Regret " + rows.Tag, rejectedMail);
            Assert.Contains($"Sorry Cand1 {rows.Tag}", rejectedMail);
            // After both sends, every application of the job is flagged SendEmailEvalStatus.
            Assert.True(_api.Query(ctx => ctx.ApplyForJobs.Where(a => a.RecruitJobCode == rows.Job.RecruitJobCode).All(a => a.SendEmailEvalStatus)));
        }

        [Fact]
        public async Task CandidatesStatusSortsAppliedJobsByGradeAndListsApplyingStages()
        {
            var rows = CandidateRows.Make(_api, (7, DateTime.Today), (9, DateTime.Today));
            // Only the first candidate gets an applying stage, with its invitation marked as sent.
            var stage = _api.Insert(new JobApplyingStages { RecruitJobCode = rows.Job.RecruitJobCode, ForeignerUserCode = rows.Applies[0].ForeignerUserCode,
                PersonalInterviewStagesNavigation = new PersonalInterviewStages { Name = "HR interview " + rows.Tag }, SendInvetation = true })[0];
            var client = _api.Client();

            var applied = await client.PostAsJsonAsync("api/CandidatesStatus/GetCandidatesAppliedJobsByRecJob", new { srchRecruitJobCode = rows.Job.RecruitJobCode }).Read<PagingResult<ApplyForJobDto>>();
            var stages = await client.PostAsJsonAsync("api/CandidatesStatus/GetCandidateApplyingStages",
                new { srchRecruitJobCode = rows.Job.RecruitJobCode, srchForeignerUserCode = rows.Applies[0].ForeignerUserCode }).Read<PagingResult<CandidateApplyingStagesModel>>();

            // The applications were inserted with grades 7 then 9 and come back as 9, 7, so the
            // endpoint sorts by grade, highest first.
            Assert.Equal(new int?[] { 9, 7 }, applied.Items.Select(a => a.TotalGrade));
            // Make sets HaveQuestion on each application, while this endpoint's HaveQuestions is
            // expected false. The job has no RecruitJobQuestion rows in this test.
            Assert.All(applied.Items, a => Assert.False(a.HaveQuestions));
            Assert.Equal(("HR interview " + rows.Tag, "Cand0 " + rows.Tag), (stages.Items.Single().PersonalInterviewStageName, stages.Items.Single().CandidateNmae));
            Assert.Equal(stage.JobApplyingStageCode, stages.Items.Single().JobApplyingStageCode);
            // The second candidate has no applying stage, so its stage search is refused with
            // NotExistdata.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.PostAsJsonAsync("api/CandidatesStatus/GetCandidateApplyingStages",
                new { srchRecruitJobCode = rows.Job.RecruitJobCode, srchForeignerUserCode = rows.Applies[1].ForeignerUserCode }).Refused());
        }
    }
}
