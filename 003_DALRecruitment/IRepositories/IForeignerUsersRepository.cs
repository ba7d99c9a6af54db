/*
 * Declares access to foreigner user accounts: an eager list, a composable query, lookups by one
 * code or by a list of codes, an edit, a ForgotPassword call that returns a bool, and a
 * terms-and-conditions state update.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IForeignerUsersRepository<ForeignerUser> : IDisposable, IDomainRepository<ForeignerUser>
    {
        List<ForeignerUser> GetAll();
        IQueryable<ForeignerUser> GetAllQueryable();
        ForeignerUser GetById(int id);
        void Edit(ForeignerUser entity);
        List<ForeignerUser> GetByForeignerUserCodeList(List<int> lstForeignerUser);
        ForeignerUser GetForeignerById(int id);
        List<ForeignerUser> GetForeignerUserAndDetailsById(int id);
        List<ForeignerUser> GetEmailForeignerUser(List<int> lstForeignerUser);
        bool ForgotPassword(int foreignerUserCode, string passwordHashed);
        /// <summary>
        /// Takes no arguments, so whatever it updates is not narrowed to one user by anything
        /// passed in.
        /// </summary>
        void UpdateStateApproveTermsAndConditions();
    }
}
