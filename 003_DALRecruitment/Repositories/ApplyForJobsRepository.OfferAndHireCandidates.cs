/*
 * Extends the applications repository with an id-based Edit and two paged candidate lists for a
 * recruit job. The offer list keeps applications that passed the stages. The hire list keeps
 * applications for which a job offer approved by the candidate exists. Both lists narrow the query
 * from GetCandidatesAppliedJobsByRecJob and pass it to GetCandidatesPaged. GetCandidatesPaged
 * applies the quick search, projects each row to RecruitJobCandidatesDto in the current language,
 * sorts the rows and pages them.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Recruitment;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public partial class ApplyForJobsRepository
    {
        public void Edit(int id, ApplyForJob entity)
        {
            // Single throws when no row has this code. SetValues then copies the entity's property
            // values onto the tracked row, and nothing is written until the context saves.
            var applyForJob = _context.ApplyForJobs.Single(p => p.ApplyForJobCode == id);
            _context.Entry(applyForJob).CurrentValues.SetValues(entity);
        }

        public PagingResult<RecruitJobCandidatesDto> GetCandidatesForJobOffer(RecruitJobCandidatesSearchDto search)
        {
            var query = GetCandidatesAppliedJobsByRecJob(search)
                .Where(p => p.PassedStages == (byte)PassedStages.Passed);

            return GetCandidatesPaged(query, search);
        }

        public PagingResult<RecruitJobCandidatesDto> GetCandidatesForHire(RecruitJobCandidatesSearchDto search)
        {
            // This is a correlated subquery: an application qualifies when any offer has the same
            // recruit job, the same candidate and the status ApprovedByCandidate. Several such
            // offers still give one row.
            var query = GetCandidatesAppliedJobsByRecJob(search)
                .Where(p => _context.JobOffers.Any(o => o.RecruitJobCode == p.RecruitJobCode && o.ForeignerUserCode == p.ForeignerUserCode
                    && o.OfferStatus == (byte)OfferStatus.ApprovedByCandidate));

            return GetCandidatesPaged(query, search);
        }

        /// <summary>
        /// Shared tail of both candidate lists, so a change here affects the offer list and the
        /// hire list alike.
        /// </summary>
        private PagingResult<RecruitJobCandidatesDto> GetCandidatesPaged(IQueryable<ApplyForJob> query, RecruitJobCandidatesSearchDto search)
        {
            // The quick search checks both the English and the Arabic candidate name whatever the
            // current language is. Country, city and gender come from the first linked
            // RecruitEmployees row. A missing grade, evaluation status or gender becomes 0, so
            // ungraded candidates sort as if graded 0. The sort by grade descending comes before
            // paging, so each page continues the grade order.
            return query
                .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.ForeignerUserNavigation.Name.Contains(search.SrchQuickSearch) || p.ForeignerUserNavigation.Arabic_Name.Contains(search.SrchQuickSearch))
                .Select(p => new RecruitJobCandidatesDto
                {
                    ApplyForJobCode = p.ApplyForJobCode,
                    RecruitJobCode = p.RecruitJobCode,
                    ForeignerUserCode = p.ForeignerUserCode,
                    SubmissionDate = p.SubmissionDate,
                    CandidateTotalGrade = p.TotalGrade ?? 0,
                    EvaluationStatus = p.EvaluationStatus ?? 0,
                    CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                        ? p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.CountryNavigation.Arabic_Name).FirstOrDefault()
                        : p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.CountryNavigation.Name).FirstOrDefault(),
                    CityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                        ? p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.CityNavigation.Arabic_Name).FirstOrDefault()
                        : p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.CityNavigation.Name).FirstOrDefault(),
                    JobPositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.PositionNavigation.Arabic_Name : p.RecruitJobNavigation.PositionNavigation.Name,
                    CandidateNmae = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                    GenderCode = p.ForeignerUserNavigation.RecruitEmployees.Select(x => x.GenderCode).FirstOrDefault() ?? 0,
                    KillerQuestion = p.killerQuestion,
                    JobHaveQuestion = p.HaveQuestion,
                    IsInternal = p.IsInternal,
                    SendEmailEvalStatus = p.SendEmailEvalStatus,
                    HaveOffers = p.HaveOffers,
                    IsHired = p.IsHired
                })
                .OrderByDescending(p => p.CandidateTotalGrade)
                .ToPagingResult(search.PagingRequest);
        }
    }
}
