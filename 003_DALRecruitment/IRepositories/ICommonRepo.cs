/*
 * Declares cross-cutting reads: two boolean settings, a composable employee query and a security
 * group lookup by code.
 */
using System;
using System.Linq;
using DAL.Recruitment.Entities;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface ICommonRepo : IDisposable
    {
        bool GetIsAzureWorked();
        bool GetAddingJobOfferRequest();

        /// <summary>
        /// The full namespace pins this to DAL.Recruitment.Entities.Employee, whatever the other
        /// imported entity namespace declares.
        /// </summary>
        IQueryable<DAL.Recruitment.Entities.Employee> GetEmployees();

        SecurityGroup GetSecurityGroup(int securityGroupCode);
    }
}
