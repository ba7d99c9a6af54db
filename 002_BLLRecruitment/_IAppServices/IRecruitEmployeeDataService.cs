/*
 * Declares seven reads of a recruit employee's contacts, references, experiences, educations,
 * skills, trainings and certificates, each keyed by the same employee code. It also declares two
 * writes on foreign users: an edit whose id defaults to 0, and a password reset.
 */
using System.Collections.Generic;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitEmployeeDataService : ILogData
    {
        List<RecruitEmployeeContactDto> GetRecruitEmployeeContacts(int employeeCode);
        List<RecruitEmployeeReferenceDto> GetRecruitEmployeeReferences(int employeeCode);
        List<RecruitEmployeeExperianceDto> GetRecruitEmployeeExperiances(int employeeCode);
        List<RecruitEmployeeEducationDto> GetRecruitEmployeeEducations(int employeeCode);
        List<RecruitEmployeeSkillDto> GetRecruitEmployeeSkills(int employeeCode);
        List<RecruitEmployeeTrainingDto> GetRecruitEmployeeTrainings(int employeeCode);
        List<RecruitEmployeeCertificateDto> GetRecruitEmployeeCertificates(int employeeCode);
        int EditForeignerUser(ForeignerUserDto model, int id = 0);
        int ForgotPassword(ForeignerUserResetPasswordDto model);
    }
}
