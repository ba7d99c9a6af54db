/*
 * Integration tests for the question template endpoints. They cover open, closed, numeric-range,
 * date-range and multiple-choice questions, each posted with its own questionTypeCode and, for the
 * answer kinds, its own add and edit endpoint. Descriptions come from ApiFixture.Unique, and
 * CodeOf then finds the new template's code in the database by that description. Reads go back
 * through the API, while edits are checked straight in the answer and position tables, which shows
 * whether an edit replaced rows or added to them. The last test covers the refusal of a duplicate
 * description and what the API does to a template that a job question already uses.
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
    [Collection("api")]
    public class QuestionTemplateTests
    {
        private readonly ApiFixture _api;
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own client
        /// from the fixture.
        /// </summary>
        private readonly HttpClient _client;

        public QuestionTemplateTests(ApiFixture api)
        {
            _api = api;
            _client = api.Client();
        }


        /// <summary>
        /// Single throws if no template or more than one template has the description, so every
        /// description passed here has to be unique. That is why the tests build them with
        /// ApiFixture.Unique.
        /// </summary>
        private int CodeOf(string description) =>
            _api.Query(c => c.Rec_QuestionTemplates.Single(p => p.QuestionDescription == description).QuestionTemplateCode);

        [Fact]
        public async Task OpenQuestionIsAddedListedSearchedEditedAndRemoved()
        {
            var types = await _client.GetAsync("api/QuestionTemplate/GetAllQuestionTypesList").Read<List<QuestionTypeListDto>>();
            // The type codes are sorted before comparing, so the test needs exactly codes 1 to 5
            // but accepts them in any order.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, types.Select(t => t.QuestionTypeCode).OrderBy(c => c));

            var text = ApiFixture.Unique("Why this job?");
            // The create result is not used; the new code is looked up by description on the next
            // line. The template is linked to one position, QT-P1.
            await _client.PostAsJsonAsync("api/QuestionTemplate", new { questionTypeCode = 1, questionKind = 1, questionDescription = text, questionGrade = 5, isActive = true, systemMenuCode = 47,
                rec_QuestionTemplatePositions = new[] { new { positionCode = "QT-P1" } } }).Read<QuestionTemplateDto>();
            var id = CodeOf(text);
            Assert.Contains(await _client.GetAsync("api/QuestionTemplate").Read<List<QuestionTemplateDto>>(), t => t.QuestionTemplateCode == id);
            // The search combines the type filter with quick-search text and expects one row,
            // whose type name for code 1 is "Open question".
            var found = await _client.PostAsJsonAsync("api/QuestionTemplate/GetQuestionTemplatesSearch", new { questionTypeCode = 1, isQuickSearch = true, srchQuickSearch = text })
                .Read<PagingResult<QuestionTemplateGridDto>>();
            Assert.Equal("Open question", Assert.Single(found.Items).QuestionTypeName);

            // The edit sends only QT-P2 in its position list. The read below expects QT-P2 to be
            // the single link, so the edit replaces the positions rather than adding to them.
            await _client.PutAsJsonAsync($"api/QuestionTemplate/{id}", new { questionTemplateCode = id, questionTypeCode = 1, questionKind = 2, questionDescription = text + "!", isActive = true, systemMenuCode = 47,
                rec_QuestionTemplatePositions = new[] { new { questionTemplateCode = id, positionCode = "QT-P2" } } }).Read<QuestionTemplateDto>();
            var read = await _client.GetAsync($"api/QuestionTemplate/GetOpenQuestion?id={id}").Read<QuestionTemplateDto>();
            Assert.Equal(text + "!", read.QuestionDescription);
            Assert.Equal("QT-P2", Assert.Single(read.Rec_QuestionTemplatePositions).PositionCode);
            // After the edit, the audit creator is still user 1, the default client's user.
            Assert.Equal(1, (await _client.GetAsync($"api/QuestionTemplate/{id}").Read<QuestionTemplateDto>()).Audit.CreatedBy);

            // CanRemoveQuestionTemplate gives 1 here, where no job question uses the template. The
            // last test expects -1 once one does.
            Assert.Equal(1, await _client.GetAsync($"api/QuestionTemplate/CanRemoveQuestionTemplate?id={id}").Read<int>());
            await _client.DeleteAsync($"api/QuestionTemplate/{id}").Read<int>();
            // The delete also removes the template's position rows.
            Assert.False(_api.Query(c => c.Rec_QuestionTemplatePositions.Any(p => p.QuestionTemplateCode == id)));
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.GetAsync($"api/QuestionTemplate/{id}").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await _client.DeleteAsync($"api/QuestionTemplate/{id}").Refused());
        }

        [Fact]
        public async Task AnswerKindsAreAddedReadAndEditedInPlace()
        {
            var closed = ApiFixture.Unique("Driving licence?");
            await _client.PostAsJsonAsync("api/QuestionTemplate/AddClosedQuestion", new { questionTypeCode = 2, questionKind = 1, questionDescription = closed, isActive = true, answerValue = true }).Read<ClosedQuestionTemplateDto>();
            var closedRead = await _client.GetAsync($"api/QuestionTemplate/GetClosedQuestion?id={CodeOf(closed)}").Read<ClosedQuestionTemplateDto>();
            Assert.True(closedRead.AnswerValue);
            // The DTO just read is edited and posted back whole. Exactly one closed-answer row
            // must remain, holding false, so the edit updates the answer in place instead of
            // adding a row.
            closedRead.AnswerValue = false;
            await _client.PostAsJsonAsync("api/QuestionTemplate/EditClosedQuestion", closedRead).Read<ClosedQuestionTemplateDto>();
            Assert.False(Assert.Single(_api.Query(c => c.Rec_ClosedAnswers.Where(p => p.QuestionTemplateCode == closedRead.QuestionTemplateCode).ToList())).AnswerValue);

            var range = ApiFixture.Unique("Years of experience?");
            await _client.PostAsJsonAsync("api/QuestionTemplate/AddNumRangeQuestion", new { questionTypeCode = 3, questionKind = 1, questionDescription = range, isActive = true, fromNumber = 2, toNumber = 10 }).Read<NumRangeQuestionTemplateDto>();
            var rangeRead = await _client.GetAsync($"api/QuestionTemplate/GetNumRangeQuestion?id={CodeOf(range)}").Read<NumRangeQuestionTemplateDto>();
            // The range bounds come back as decimals, so the expected values are decimal literals.
            Assert.Equal((2m, 10m), (rangeRead.FromNumber, rangeRead.ToNumber));
            rangeRead.ToNumber = 12;
            await _client.PostAsJsonAsync("api/QuestionTemplate/EditNumRangeQuestion", rangeRead).Read<NumRangeQuestionTemplateDto>();
            Assert.Equal(12m, Assert.Single(_api.Query(c => c.NumRangeAnswers.Where(p => p.QuestionTemplateCode == rangeRead.QuestionTemplateCode).ToList())).ToNumber);
            // A closed-question edit is sent for the range template's code. The check after it
            // expects exactly one closed-answer row, holding true, for that code.
            await _client.PostAsJsonAsync("api/QuestionTemplate/EditClosedQuestion", new { rangeRead.QuestionTemplateCode, questionTypeCode = 2, questionKind = 1, questionDescription = range, isActive = true, answerValue = true }).Read<ClosedQuestionTemplateDto>();
            Assert.True(Assert.Single(_api.Query(c => c.Rec_ClosedAnswers.Where(p => p.QuestionTemplateCode == rangeRead.QuestionTemplateCode).ToList())).AnswerValue);

            var dates = ApiFixture.Unique("Graduation date?");
            // The dates go out as ISO strings and are read back as DateTime values.
            await _client.PostAsJsonAsync("api/QuestionTemplate/AddDateRangeQuestion", new { questionTypeCode = 4, questionKind = 1, questionDescription = dates, isActive = true, fromDate = "2010-01-01", toDate = "2020-12-31" }).Read<DateRangeQuestionTemplateDto>();
            var datesRead = await _client.GetAsync($"api/QuestionTemplate/GetDateRangeQuestion?id={CodeOf(dates)}").Read<DateRangeQuestionTemplateDto>();
            Assert.Equal(new DateTime(2010, 1, 1), datesRead.FromDate);
            datesRead.ToDate = new DateTime(2021, 6, 30);
            await _client.PostAsJsonAsync("api/QuestionTemplate/EditDateRangeQuestion", datesRead).Read<DateRangeQuestionTemplateDto>();
            Assert.Equal(new DateTime(2021, 6, 30), Assert.Single(_api.Query(c => c.Rec_DateRangeAnswers.Where(p => p.QuestionTemplateCode == datesRead.QuestionTemplateCode).ToList())).ToDate);

            var choice = ApiFixture.Unique("Languages?");
            await _client.PostAsJsonAsync("api/QuestionTemplate/AddMultiChoiceQuestion", new { questionTypeCode = 5, questionKind = 1, questionDescription = choice, isActive = true,
                rec_QuestionTemplatePositions = new[] { new { positionCode = "QT-P1" } },
                multiChoiceAnswers = new[] { new { answerDescription = "English", isTrue = true }, new { answerDescription = "French", isTrue = false } } }).Read<MultiChoiceQuestionTemplateDto>();
            var choiceRead = await _client.GetAsync($"api/QuestionTemplate/GetMultiChoiceQuestion?id={CodeOf(choice)}").Read<MultiChoiceQuestionTemplateDto>();
            Assert.Equal(new[] { "English", "French" }, choiceRead.MultiChoiceAnswers.Select(a => a.AnswerDescription).OrderBy(a => a));
            // The answer list is replaced by one new answer, and the position rows' codes are
            // reset to 0 before the edit. Afterwards the test expects a single answer, "German",
            // and a single position row for the template.
            choiceRead.MultiChoiceAnswers = new List<MultiChoiceAnswerDto> { new MultiChoiceAnswerDto { AnswerDescription = "German", IsTrue = true } };
            choiceRead.Rec_QuestionTemplatePositions.ForEach(p => p.QuestionTemplatePositionCode = 0);
            await _client.PostAsJsonAsync("api/QuestionTemplate/EditMultiChoiceQuestion", choiceRead).Read<MultiChoiceQuestionTemplateDto>();
            var code = choiceRead.QuestionTemplateCode;
            Assert.Equal("German", Assert.Single(_api.Query(c => c.Rec_MultiChoiceAnswers.Where(p => p.QuestionTemplateCode == code).ToList())).AnswerDescription);
            Assert.Single(_api.Query(c => c.Rec_QuestionTemplatePositions.Where(p => p.QuestionTemplateCode == code).ToList()));
        }

        [Fact]
        public async Task DuplicateDescriptionIsRefusedAndTemplateUsedByJobIsKept()
        {
            var text = ApiFixture.Unique("Own a car?");
            // The position code is unique to this run, so the default-questions lookup for it is
            // tied to this template.
            var position = "QT" + Guid.NewGuid().ToString("N").Substring(0, 8);
            await _client.PostAsJsonAsync("api/QuestionTemplate/AddClosedQuestion", new { questionTypeCode = 2, questionKind = 1, questionDescription = text, isActive = true, questionGrade = 4, answerValue = true,
                rec_QuestionTemplatePositions = new[] { new { positionCode = position } } }).Read<QuestionTemplateDto>();
            // The second create reuses the description through the base endpoint and is refused
            // with MsgQuestionDescriptionExist.
            Assert.Equal(RecruitmentCommonRes.MsgQuestionDescriptionExist,
                await _client.PostAsJsonAsync("api/QuestionTemplate", new { questionTypeCode = 2, questionDescription = text }).Refused());
            var id = CodeOf(text);
            // The default questions for the position carry the template's grade, 4, as set on
            // create.
            var defaults = await _client.GetAsync($"api/QuestionTemplate/GetDefaultQuestionsForJob?positionCode={position}").Read<List<RecruitJobQuestionDto>>();
            Assert.Equal(4, defaults.Single(q => q.QuestionTemplateCode == id).QuestionGrade);

            var job = RecruitJobQuestionTests.MakeJob(_api);
            // A job question that references the template is inserted directly. This is the link
            // that makes the template count as used below.
            _api.Insert(new RecruitJobQuestion { RecruitJobCode = job, QuestionTemplateCode = id, QuestionGrade = 4 });
            Assert.Equal(-1, await _client.GetAsync($"api/QuestionTemplate/CanRemoveQuestionTemplate?id={id}").Read<int>());
            // Only a non-success status is checked for the delete of a used template.
            Assert.False((await _client.DeleteAsync($"api/QuestionTemplate/{id}")).IsSuccessStatusCode);

            // The edit asks to change both the description and IsActive. The stored row keeps the
            // old description but becomes inactive.
            await _client.PutAsJsonAsync($"api/QuestionTemplate/{id}", new { questionTemplateCode = id, questionTypeCode = 2, questionDescription = text + "?", isActive = false }).Read<QuestionTemplateDto>();
            var kept = _api.Query(c => c.Rec_QuestionTemplates.Single(p => p.QuestionTemplateCode == id));
            Assert.Equal((text, false), (kept.QuestionDescription, kept.IsActive));
            // GetClosedQuestion reports the template as used.
            Assert.True((await _client.GetAsync($"api/QuestionTemplate/GetClosedQuestion?id={id}").Read<ClosedQuestionTemplateDto>()).IsQuestionUsed);
        }
    }
}
