/*
 * Drives the candidate endpoints end to end: the CV bank, the per-candidate profile lists under
 * RecruitEmployeeData, editing a candidate account and password reset. Each test seeds its own
 * ForeignerUser through Candidate, whose random tag keeps names and mail addresses distinct in the
 * shared database. It then calls the API as user 1 and checks the stored rows directly through
 * ApiFixture.Query. Records that do not exist are expected back as a 400 carrying the NotExistdata
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class CandidateProfileTests
    {
        private readonly ApiFixture _api;

        public CandidateProfileTests(ApiFixture api)
        {
            _api = api;
        }

        /// <summary>
        /// The password "old" lets tests tell whether a reset replaced it. Passing "" rather than
        /// null leaves the address empty, because ?? only replaces null; ForgotPassword relies on
        /// this for its unsendable case.
        /// </summary>
        private ForeignerUser Candidate(string email = null)
        {
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            return _api.Insert(new ForeignerUser { Name = "Lina " + tag, Arabic_Name = "لينا", Email = email ?? $"lina.{tag}@example.com", Password = "old" })[0];
        }

        [Fact]
        public async Task CvBankAddsReadsEditsSearchesAndRemovesACandidate()
        {
            var user = Candidate();
            // Seeds a job with an applicant in rows.Applies, used by the position and applied-jobs
            // searches below.
            var rows = CandidateRows.Make(_api, (7, DateTime.Today));
            var client = _api.Client();

            // The name is not sent, so the GetById check below shows that the employee's name
            // comes from the linked ForeignerUser.
            var added = await client.PostAsJsonAsync("api/CVBank", new { foreignerUserCode = user.ForeignerUserCode, identityNumber = "A1", genderCode = 2 }).Read<RecruitEmployeeDto>();
            var code = added.RecruitEmployeeCode;
            Assert.Equal(user.Name, (await client.GetAsync($"api/CVBank/{code}").Read<RecruitEmployeeDto>()).Name);
            Assert.Contains(await client.GetAsync("api/CVBank").Read<List<RecruitEmployeeDto>>(), e => e.RecruitEmployeeCode == code);

            // The PUT response is only checked for success; the change itself is verified in the
            // database.
            await client.PutAsJsonAsync($"api/CVBank/{code}", new { foreignerUserCode = user.ForeignerUserCode, identityNumber = "A2", genderCode = 2 }).Read<RecruitEmployeeDto>();
            Assert.Equal("A2", _api.Query(ctx => ctx.RecruitEmployees.Find(code).IdentityNumber));
            // Quick search on the candidate's tagged name must find exactly this one employee.
            var found = await client.PostAsJsonAsync("api/CVBank/GetCVBankSearch", new { isQuickSearch = true, srchQuickSearch = user.Name }).Read<PagingResult<RecruitEmployeeDto>>();
            Assert.Equal(code, found.Items.Single().RecruitEmployeeCode);
            // The position search returns the applicant from rows, not the CV just added, since
            // only that applicant applied to the job.
            var byPosition = await client.PostAsJsonAsync("api/CVBank/GetCVBankSearch", new { srchPositionCode = rows.Job.PositionCode }).Read<PagingResult<RecruitEmployeeDto>>();
            Assert.Equal(rows.Applies[0].ForeignerUserCode, byPosition.Items.Single().ForeignerUserCode);
            var applied = await client.PostAsJsonAsync("api/CVBank/GetAppliedJobsByRecJob", new { srchForeignerUserCode = rows.Applies[0].ForeignerUserCode }).Read<PagingResult<ApplyForJobDto>>();
            Assert.Equal((rows.Job.RecruitJobCode, rows.Job.PositionCode), (applied.Items.Single().RecruitJobCode, applied.Items.Single().PositionCode));

            // Once deleted, the code is gone. A second delete and a read are both refused with
            // NotExistdata rather than succeeding on nothing.
            await client.DeleteAsync($"api/CVBank/{code}").Read<int>();
            Assert.Null(_api.Query(ctx => ctx.RecruitEmployees.Find(code)));
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.DeleteAsync($"api/CVBank/{code}").Refused());
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/CVBank/{code}").Refused());
        }

        [Fact]
        public async Task ProfileDataOfACandidateIsListed()
        {
            // Each following insert hangs one child row on this employee. Lookup rows (contact
            // type, company size, grade, skill level) are created through navigation properties in
            // the same SaveChanges.
            var employee = _api.Insert(new RecruitEmployee { ForeignerUserCode = Candidate().ForeignerUserCode })[0];
            var code = employee.RecruitEmployeeCode;
            _api.Insert(new RecruitEmployeeContact { RecruitEmployeeCode = code, ContactTypeNavigation = new ContactType { Name = "Mobile" }, ContactValue = "0100" });
            _api.Insert(new RecruitEmployeeReference { RecruitEmployeeCode = code, ReferenceName = "Mona" });
            _api.Insert(new RecruitEmployeeExperiance { RecruitEmployeeCode = code, CompanyName = "Bank A", CompanySizeCodeNavigation = new CompanySize { FromSize = 10, ToSize = 50 } });
            _api.Insert(new RecruitEmployeeEducation { RecruitEmployeeCode = code, FacultyName = "Commerce", GradeNavigation = new Grade { Name = "Very good" } });
            _api.Insert(new RecruitEmployeeSkill { RecruitEmployeeCode = code, SkillName = "Excel", Rec_SkillLevel = new SkillLevel { Name = "Expert" } });
            _api.Insert(new RecruitEmployeeTraining { RecruitEmployeeCode = code, TrainingCompanyName = "Acme", TrainingHours = 40 });
            _api.Insert(new RecruitEmployeeCertificate { RecruitEmployeeCode = code, CertificateName = "CPA" });
            var client = _api.Client();
            // Builds GetRecruitEmployee{what}?employeeCode=…, defaulting to the seeded code when 0
            // is passed. For example, Get<RecruitEmployeeSkillDto>("Skills") calls
            // GetRecruitEmployeeSkills for that employee.
            Task<List<T>> Get<T>(string what, int employeeCode = 0) => client.GetAsync($"api/RecruitEmployeeData/GetRecruitEmployee{what}?employeeCode={(employeeCode == 0 ? code : employeeCode)}").Read<List<T>>();

            // The base route is expected to answer with the number 5.
            Assert.Equal(5, await client.GetAsync("api/RecruitEmployeeData").Read<int>());
            Assert.Equal(("Mobile", "0100"), (await Get<RecruitEmployeeContactDto>("Contacts")).Select(c => (c.ContactTypeName, c.ContactValue)).Single());
            Assert.Equal("Mona", (await Get<RecruitEmployeeReferenceDto>("References")).Single().ReferenceName);
            // CompanySize comes back as a text built from FromSize 10 and ToSize 50, " From 10 To
            // 50", with the leading space.
            Assert.Equal(("Bank A", " From 10 To 50"), (await Get<RecruitEmployeeExperianceDto>("Experiances")).Select(e => (e.CompanyName, e.CompanySize)).Single());
            Assert.Equal(("Commerce", "Very good"), (await Get<RecruitEmployeeEducationDto>("Educations")).Select(e => (e.FacultyName, e.GradeName)).Single());
            Assert.Equal(("Excel", "Expert"), (await Get<RecruitEmployeeSkillDto>("Skills")).Select(s => (s.SkillName, s.SkillLevelName)).Single());
            Assert.Equal(40, (await Get<RecruitEmployeeTrainingDto>("Trainings")).Single().TrainingHours);
            Assert.Equal("CPA", (await Get<RecruitEmployeeCertificateDto>("Certificates")).Single().CertificateName);
            // A code 100000 above the seeded one is taken to match no employee, so the list
            // request is refused instead of returning an empty list.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, await client.GetAsync($"api/RecruitEmployeeData/GetRecruitEmployeeSkills?employeeCode={code + 100000}").Refused());
        }

        [Fact]
        public async Task EditForeignerUserSavesTheCandidate()
        {
            var user = Candidate();
            // The request sends the old password back unchanged; afterwards only name, email and
            // terms approval are checked.
            await _api.Client().PutAsJsonAsync($"api/RecruitEmployeeData/EditForeignerUser?id={user.ForeignerUserCode}",
                new { name = "Lina Z", arabic_Name = "لينا ز", email = "linaz@example.com", password = "old", approveTermsAndConditions = true }).Read<ForeignerUserDto>();

            var saved = _api.Query(ctx => ctx.ForeignerUsers.Find(user.ForeignerUserCode));
            Assert.Equal(("Lina Z", "linaz@example.com", true), (saved.Name, saved.Email, saved.ApproveTermsAndConditions));
        }

        [Fact]
        public async Task ForgotPasswordMailsTheNewPasswordAndStoresTheHashOnlyWhenSent()
        {
            // The second candidate's address is empty, so no mail can be sent to them.
            var (user, noMail) = (Candidate(), Candidate(""));
            var client = _api.Client();
            // The client supplies both the plain password for the mail and the hash to store; the
            // test expects the hash to be stored exactly as given.
            object Reset(ForeignerUser u) => new { foreignerUserCode = u.ForeignerUserCode, passwordPlain = "N3w-pass", passwordHashed = "HASH" };

            await client.PostAsJsonAsync("api/RecruitEmployeeData/ForgotPassword", Reset(user)).Read<ForeignerUserResetPasswordDto>();
            // The plain password appears only in the mail text, while the database gets the hash.
            Assert.Contains($"Dear {user.Name}, your new password is N3w-pass", CandidateRows.Mail(_api, user.Email));
            Assert.Equal("HASH", _api.Query(ctx => ctx.ForeignerUsers.Find(user.ForeignerUserCode).Password));

            // With no address the send fails, the call is refused with MsgErrorWhileSendEmail and
            // the stored password stays "old". The hash is therefore written only after a
            // successful send.
            Assert.Equal(RecruitmentCommonRes.MsgErrorWhileSendEmail, await client.PostAsJsonAsync("api/RecruitEmployeeData/ForgotPassword", Reset(noMail)).Refused());
            Assert.Equal("old", _api.Query(ctx => ctx.ForeignerUsers.Find(noMail.ForeignerUserCode).Password));
            // int.MaxValue matches no user, which gives MsgInvalidUserNameOrEmail.
            Assert.Equal(RecruitmentCommonRes.MsgInvalidUserNameOrEmail, await client.PostAsJsonAsync("api/RecruitEmployeeData/ForgotPassword",
                new { foreignerUserCode = int.MaxValue, passwordPlain = "x", passwordHashed = "y" }).Refused());
        }
    }
}
