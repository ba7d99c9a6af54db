/*
 * Extends the job-applying-stages repository with two candidate lists and two internal static
 * helpers that they share. InterviewScheduleRepository calls these helpers as well. Search builds
 * a filtered JobApplyingStages query from the search DTO. ToModel projects that query to
 * CandidateApplyingStagesModel, with names in the current language. The helpers take the context
 * as an argument, which lets other repositories reuse them.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods;
using SharedKernel.Recruitment;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    partial class CandidateApplyingStagesRepository
    {
        public IEnumerable<CandidateApplyingStagesModel> GetCandidatesForInvitation(CandidateApplyingStagesSearchDto search)
        {
            // Keeps stages whose invitation flag equals SrchInvetationSent and materializes every
            // match at once, with no paging.
            return ToModel(_context, Search(_context, search).Where(p => p.SendInvetation == search.SrchInvetationSent)).ToList();
        }

        public IQueryable<CandidateApplyingStagesModel> GetCandidatesForInterviewResult(CandidateApplyingStagesSearchDto search)
        {
            // Keeps only stages without a sent invitation. A missing TestResult counts as 0, so
            // SrchResultStatus 0 also returns stages that have no result yet. The query is
            // returned unexecuted for the caller to page or run.
            var query = Search(_context, search)
                .Where(p => !p.SendInvetation)
                .WhereIf(search.SrchResultStatus != null, p => (p.TestResult ?? 0) == search.SrchResultStatus);

            return ToModel(_context, query);
        }

        /// <summary>
        /// Each filter applies only when its search field is set, and a recruit job code of 0
        /// counts as unset. The user filter treats UserCodeResponsibleInterview as a
        /// comma-separated list of codes and matches whole entries only. For "3,15,27", the code
        /// "15" matches through ",15,". For "15,25", the code "5" matches nothing. A stage whose
        /// matching ForeignerJobStages row has an empty list is visible to every user.
        /// </summary>
        internal static IQueryable<JobApplyingStages> Search(RecruitmentContext context, CandidateApplyingStagesSearchDto search)
        {
            return context.JobApplyingStages
                .WhereIf(search.SrchRecruitJobCode != null && search.SrchRecruitJobCode != 0, p => p.RecruitJobCode == search.SrchRecruitJobCode)
                .WhereIf(search.SrchPersonalInterviewStagesCode != null, p => p.PersonalInterviewStageCode == search.SrchPersonalInterviewStagesCode)
                .WhereIf(search.SrchForeignerUserCode != null, p => p.ForeignerUserCode == search.SrchForeignerUserCode)
                .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.ForeignerUserNavigation.Name.Contains(search.SrchQuickSearch) || p.ForeignerUserNavigation.Arabic_Name.Contains(search.SrchQuickSearch))
                .WhereIf(!string.IsNullOrEmpty(search.StrUserCode), p => context.ForeignerJobStages.Any(f => f.RecruitJobCode == p.RecruitJobCode
                    && f.ForeignerUserCode == p.ForeignerUserCode && f.PersonalInterviewStageCode == p.PersonalInterviewStageCode
                    && (string.IsNullOrEmpty(f.UserCodeResponsibleInterview)
                        || f.UserCodeResponsibleInterview.Contains("," + search.StrUserCode + ",")
                        || f.UserCodeResponsibleInterview.StartsWith(search.StrUserCode + ",")
                        || f.UserCodeResponsibleInterview.EndsWith("," + search.StrUserCode)
                        || f.UserCodeResponsibleInterview == search.StrUserCode)));
        }

        /// <summary>
        /// ApplyForJobCode is looked up by a subquery on the same recruit job and candidate.
        /// Country and city here come from the job's work site, not from the candidate as in the
        /// applications repository. A missing gender becomes 0.
        /// </summary>
        internal static IQueryable<CandidateApplyingStagesModel> ToModel(RecruitmentContext context, IQueryable<JobApplyingStages> query)
        {
            return query.Select(p => new CandidateApplyingStagesModel
            {
                JobApplyingStageCode = p.JobApplyingStageCode,
                ForeignerUserCode = p.ForeignerUserCode,
                RecruitJobCode = p.RecruitJobCode,
                ApplyForJobCode = context.ApplyForJobs.Where(x => x.RecruitJobCode == p.RecruitJobCode && x.ForeignerUserCode == p.ForeignerUserCode).Select(x => x.ApplyForJobCode).FirstOrDefault(),
                CandidateNmae = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                CandidatePhone = p.ForeignerUserNavigation.PhoneNumber,
                GenderCode = p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.GenderCode).FirstOrDefault() ?? 0,
                CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Name,
                CityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Name,
                JobPositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.PositionNavigation.Arabic_Name : p.RecruitJobNavigation.PositionNavigation.Name,
                SendInvitation = p.SendInvetation,
                TestResult = p.TestResult,
                SendToManger = p.SendToManger,
                PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name
            });
        }
    }
}
