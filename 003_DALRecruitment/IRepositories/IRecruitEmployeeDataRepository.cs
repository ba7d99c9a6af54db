/*
 * Declares per-candidate reads of the sections of a candidate profile: contacts, references,
 * experience, education, skills, training and certificates. Each member takes the employee code
 * and returns an IQueryable, so callers can filter, project or page each section before it
 * executes.
 */
using DAL.Recruitment.Entities;
using System;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitEmployeeDataRepository : IDisposable
    {

        IQueryable<RecruitEmployeeContact> GetRecruitEmployeeContacts(int employeeCode);
        IQueryable<RecruitEmployeeReference> GetRecruitEmployeeReferences(int employeeCode);
        IQueryable<RecruitEmployeeExperiance> GetRecruitEmployeeExperiances(int employeeCode);
        IQueryable<RecruitEmployeeEducation> GetRecruitEmployeeEducations(int employeeCode);
        IQueryable<RecruitEmployeeSkill> GetRecruitEmployeeSkills(int employeeCode);
        IQueryable<RecruitEmployeeTraining> GetRecruitEmployeeTrainings(int employeeCode);
        IQueryable<RecruitEmployeeCertificate> GetRecruitEmployeeCertificates(int employeeCode);

    }
}
