/*
 * Exercises the HTTP API that attaches question templates to recruitment jobs, against the shared
 * fixture's server and database. Each test first creates reference rows straight through the
 * fixture. It then drives the endpoints through the client and checks both the JSON replies and
 * the stored rows. The main test runs one chain in order: create templates, list the templates
 * still free for a job, assign four of them with their typed answers, and read them back by list,
 * filter, search and code. It then edits one question and deletes another. The second test checks
 * the refusal message for a job with no questions and for unknown codes.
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
using SharedKernel.Global.Entities;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// Every class in the "api" collection shares one ApiFixture, and xUnit runs the tests of a
    /// collection one at a time, so rows written by one test are visible to the next.
    /// </summary>
    [Collection("api")]
    public class RecruitJobQuestionTests
    {
        private readonly ApiFixture _api;
        private readonly HttpClient _client;

        public RecruitJobQuestionTests(ApiFixture api)
        {
            _api = api;
            // xUnit builds a new instance of the class for each test, so each test gets its own
            // client over the shared fixture.
            _client = api.Client();
        }

        /// <summary>
        /// Inserts a category, then a position, then a work site and finally an active job pointing
        /// at all three, and returns the new job's code. The order matters because each insert
        /// reads a generated code from the row before it. The position code is "P" plus eight hex
        /// characters of a fresh GUID, so repeated calls do not clash. The method is static and
        /// takes the fixture, so it needs no test instance.
        /// </summary>
        public static int MakeJob(ApiFixture api)
        {
            var audit = new Audit { CreatedBy = 1, CreationDate = DateTime.Now };
            var category = api.Insert(new JobCategory { Name = "Drivers", Arabic_Name = "سائقون", IsActive = true, Audit = audit })[0];
            var position = api.Insert(new Position { PositionCode = "P" + Guid.NewGuid().ToString("N").Substring(0, 8), Name = "Driver", JobCategoryCode = category.JobCategoryCode })[0];
            var site = api.Insert(new WorkSite { Name = "Head office", Audit = new Audit { CreatedBy = 1, CreationDate = DateTime.Now } })[0];
            return api.Insert(new RecruitJob { PositionCode = position.PositionCode, JobCategoryCode = category.JobCategoryCode, WorkSiteCode = site.WorkSiteCode, Status = 1, IsActive = true })[0].RecruitJobCode;
        }

        /// <summary>
        /// kind selects the endpoint: "Closed" posts to api/QuestionTemplate/AddClosedQuestion. The
        /// new code is taken as the highest QuestionTemplateCode in the table, which is correct
        /// only if no other template is inserted between the post and the query.
        /// </summary>
        private async Task<int> Template(string kind, object body)
        {
            await _client.PostAsJsonAsync($"api/QuestionTemplate/Add{kind}Question", body).Read<QuestionTemplateDto>();
            return _api.Query(c => c.Rec_QuestionTemplates.Max(p => p.QuestionTemplateCode));
        }

        /// <summary>
        /// path is appended after "api/RecruitJobQuestion/". An entry such as "42" reads a single
        /// question by its code, and "GetRecruitJobQuestionsCount?..." calls a named action.
        /// </summary>
        private Task<T> Get<T>(string path) => _client.GetAsync("api/RecruitJobQuestion/" + path).Read<T>();

        [Fact]
        public async Task JobQuestionsAreAddedListedReadEditedAndRemoved()
        {
            // The suffix makes this run's descriptions unique, so later checks can pick these
            // templates out of rows left in the shared database by earlier runs.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var closed = await Template("Closed", new { questionTypeCode = 2, questionKind = 1, questionDescription = "Licence? " + tag, isActive = true, systemMenuCode = 47, answerValue = true });
            var range = await Template("NumRange", new { questionTypeCode = 3, questionKind = 1, questionDescription = "Years? " + tag, isActive = true, systemMenuCode = 47, fromNumber = 1, toNumber = 5 });
            var dates = await Template("DateRange", new { questionTypeCode = 4, questionKind = 1, questionDescription = "Graduated? " + tag, isActive = true, systemMenuCode = 47 });
            var choice = await Template("MultiChoice", new { questionTypeCode = 5, questionKind = 1, questionDescription = "Languages? " + tag, isActive = true, systemMenuCode = 47 });
            var spare = await Template("Closed", new { questionTypeCode = 2, questionKind = 1, questionDescription = "Spare? " + tag, isActive = true, systemMenuCode = 47 });
            var job = MakeJob(_api);
            // Before any assignment the range template must be listed as free for the job, and it
            // carries the type name the API derives for it.
            var free = await Get<List<RecruitJobQuestionDto>>($"GetQuestionTemplateForRecruitJob?recruitJobCode={job}");
            Assert.Equal("Number range question", free.Single(q => q.QuestionTemplateCode == range).QuestionTypeName);

            await _client.PostAsJsonAsync("api/RecruitJobQuestion", new object[]
            {
                new { recruitJobCode = job, questionTemplateCode = closed, questionKind = 1, questionGrade = 3 },
                new { recruitJobCode = job, questionTemplateCode = range, questionKind = 1, questionGrade = 4, isMandatoryQuestion = true, recruitNumRangeAnswers = new[] { new { fromNumber = 2, toNumber = 8 } } },
                new { recruitJobCode = job, questionTemplateCode = dates, questionKind = 1, questionGrade = 2, recruitDateRangeAnswers = new[] { new { fromDate = "2012-01-01", toDate = "2022-01-01" } } },
                new { recruitJobCode = job, questionTemplateCode = choice, questionKind = 1, questionGrade = 6, recruitMultiChoiceAnswers = new[] { new { answerDescription = "English", isTrue = true }, new { answerDescription = "Arabic", isTrue = false } } },
            }).Read<List<RecruitJobQuestionDto>>();
            // Maps each template code to the job-question code the post created. ToDictionary
            // would throw if one template were assigned twice to the job.
            var codes = _api.Query(c => c.RecruitJobQuestions.Where(p => p.RecruitJobCode == job).ToDictionary(p => p.QuestionTemplateCode, p => p.RecruitJobQuestionCode));

            Assert.Equal(4, await Get<int>($"GetRecruitJobQuestionsCount?recruitJobCode={job}"));
            var all = await _client.GetAsync($"api/RecruitJobQuestion?recruitJobCode={job}").Read<List<RecruitJobQuestionDto>>();
            Assert.Equal("Years? " + tag, all.Single(q => q.QuestionTemplateCode == range).QuestionDescription);
            Assert.Equal(choice, Assert.Single(await _client.GetAsync($"api/RecruitJobQuestion?recruitJobCode={job}&questionTypeCode=5").Read<List<RecruitJobQuestionDto>>()).QuestionTemplateCode);
            var found = await _client.PostAsJsonAsync("api/RecruitJobQuestion/GetRecruitJobQuestionSearch", new { recruitJobCode = job, questionTypeCode = 4 }).Read<PagingResult<RecruitJobQuestionDto>>();
            Assert.Equal("Date range question", Assert.Single(found.Items).QuestionTypeName);
            // All four assigned templates have now dropped out of the free list, so among this
            // run's tagged templates only the spare one is left.
            Assert.Equal(spare, Assert.Single(await Get<List<RecruitJobQuestionDto>>($"GetQuestionTemplateForRecruitJob?recruitJobCode={job}"), q => q.QuestionDescription.EndsWith(tag)).QuestionTemplateCode);

            Assert.True((await Get<RecruitJobQuestionDto>($"{codes[range]}")).IsMandatoryQuestion);
            var rangeRead = await Get<NumRangeQuestionTemplateDto>($"GetRecruitJobNumRangeQuestion?recruitJobQuestionCode={codes[range]}&questionTemplateCode={range}");
            // The template was created with the range 1 to 5, but the job question was posted with
            // 2 to 8. The read returns 2 and 8, so it reports the job's own answer rows and not
            // the template's range.
            Assert.Equal((2m, 8m), (rangeRead.FromNumber, rangeRead.ToNumber));
            Assert.Equal(new DateTime(2022, 1, 1), (await Get<DateRangeQuestionTemplateDto>($"GetRecruitJobDateRangeQuestion?recruitJobQuestionCode={codes[dates]}&questionTemplateCode={dates}")).ToDate);
            Assert.Equal(2, (await Get<MultiChoiceQuestionTemplateDto>($"GetRecruitJobMultiChoiceQuestion?recruitJobQuestionCode={codes[choice]}&questionTemplateCode={choice}")).MultiChoiceAnswers.Count);

            // The code passed as recruitJobCode is the closed question's job-question code. The
            // check is false before the edit and true after it, because the PUT adds a closed
            // answer row.
            Assert.False(await Get<bool>($"CheckRecruitJobAnswerExist?questionTypeCode=2&recruitJobCode={codes[closed]}"));
            await _client.PutAsJsonAsync($"api/RecruitJobQuestion/{codes[closed]}", new { recruitJobCode = job, questionTemplateCode = closed, questionKind = 2, questionGrade = 5, isAnswerChanged = true,
                recruitClosedAnswers = new[] { new { recruitJobQuestionCode = codes[closed], answerValue = true } } }).Read<RecruitJobQuestionDto>();
            Assert.True(await Get<bool>($"CheckRecruitJobAnswerExist?questionTypeCode=2&recruitJobCode={codes[closed]}"));
            var closedRead = await Get<ClosedQuestionTemplateDto>($"GetRecruitJobClosedQuestion?recruitJobQuestionCode={codes[closed]}&questionTemplateCode={closed}");
            Assert.Equal((true, 5, 2), (closedRead.AnswerValue, closedRead.QuestionGrade, closedRead.QuestionKind));

            // A candidate's answer is inserted directly for the multi-choice question before it is
            // deleted. The three checks below then show that the count drops from 4 to 3 and the
            // question's choice rows go, while the candidate's answer row stays.
            _api.Insert(new RecruitJobAnswer { RecruitJobCode = job, RecruitJobQuestionCode = codes[choice], QuestionTemplateCode = choice, ForeignerUserCode = 7, AnswerValue = "English", IsTrue = true });
            await _client.DeleteAsync($"api/RecruitJobQuestion/{codes[choice]}").Read<int>();
            Assert.Equal(3, await Get<int>($"GetRecruitJobQuestionsCount?recruitJobCode={job}"));
            Assert.False(_api.Query(c => c.RecruitMultiChoiceAnswers.Any(p => p.RecruitJobQuestionCode == codes[choice])));
            Assert.True(_api.Query(c => c.RecruitJobAnswers.Any(p => p.RecruitJobQuestionCode == codes[choice])));
        }

        [Fact]
        public async Task MissingQuestionsAreRefused()
        {
            // The new job has no questions, so the list and the search both refuse with
            // NotExistdata. Code 999999 stands for a question that does not exist.
            var job = MakeJob(_api);
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.GetAsync($"api/RecruitJobQuestion?recruitJobCode={job}").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.PostAsJsonAsync("api/RecruitJobQuestion/GetRecruitJobQuestionSearch", new { recruitJobCode = job }).Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.GetAsync("api/RecruitJobQuestion/999999").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.DeleteAsync("api/RecruitJobQuestion/999999").Refused());
        }
    }
}
