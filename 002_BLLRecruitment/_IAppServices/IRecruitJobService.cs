/*
 * Declares the recruit job contract: lookup, remove, save with an optional id, and a paged search.
 * It also reads a job's interview stages, applications, online display columns, position name and
 * position codes. Foreign-user reads come both globally and per job, and PublishOnline takes only
 * a job code and returns an int.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitJobService : ILogData
    {
        IList<RecruitJobDto> GetAll();
        RecruitJobDto GetById(int id);
        int Remove(int id);
        int Save(RecruitJobDto model, int id = 0);
        PagingResult<RecruitJobDto> GetRecruitJobDetial(RecruitJobSearch search);
        /// <summary>
        /// The job code is nullable here, unlike the other per-job methods of this interface.
        /// </summary>
        List<RecruitJobStagesDto> GetPersonalInterviewStagesRecJob(int? recruitJobCode);
        List<ApplyForJobDto> GetApplyForJobListByRecruitJobCode(int recruitJobCode);
        int PublishOnline(int recruitJobCode);
        string GetRecruitJobPositionName(int recruitJobCode);
        List<RecruitJobOnlineColumnDto> GetRecruitJobOnlineColumns(int recruitJobCode);
        /// <summary>
        /// Saves a whole list of column settings in one call, each DTO carrying its own job
        /// reference.
        /// </summary>
        int SaveFieldsDisplayOnline(List<RecruitJobOnlineColumnDto> lstRecruitJobOnlineColumn);
        List<RecruitJobDto> GetOnlineJobs();
        List<ForeignerUserListDto> GetForeignerUser();
        ForeignerUserOutPutDto GetForeignerUserByCode(int foreignerUserCode);
        List<ForeignerUserListDto> GetForeignerUserByRecruitJobCode(int recruitJobCode);
        List<ForeignerJobStagesDto> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode);
        ApiForeignerUserAndCandidatesCustom GetForeignerUserAndDetailsById(int foreignerUserCode);
        bool IsRecJobSubmitedInApplyForJob(int recruitJobCode);
        ApplyForJobDto GetApplyForJobById(int applyJobCode);
        List<string> GetRecruitJobPositionCodeList(int recruitJobCode);
    }
}
