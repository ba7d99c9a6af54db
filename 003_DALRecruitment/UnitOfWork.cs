/*
 * Wraps one RecruitmentContext so that repositories share it and its changes are committed
 * together, with optional auditing of those changes. Every repository property builds a new
 * repository over the same context, so work done through any of them is saved by one Commit call.
 * When LogData is set with auditing enabled, Commit snapshots the Added, Modified and Deleted
 * entries before SaveChanges. It writes them through AuditingDataRepository on the branch logging
 * connection only if the save affected at least one row. Audit failures are swallowed and never
 * block or undo the save. Disposing the unit of work disposes the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Repositories;
using Logging.Model;
using Logging;
using DAL.Recruitment.Entities;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment
{
    /// <summary>
    /// Identifies the user, menu and client of an operation for auditing; the description fields
    /// are not supplied by callers but filled from the database during Commit.
    /// </summary>
    public class LogData
    {
        public string IPAddress;
        public int UserCode;
        public int MenuCode;
        public string UserNameWin;
        public string UserDescription;
        /// <summary>
        /// Arabic counterparts of the user and menu descriptions, read from Arabic_Name columns.
        /// </summary>
        public string UserDescriptionAr;
        public string MenuDescription;
        public string MenuDescriptionAr;
        public string Remarks;
        public string RemarksAr;
        public bool IsAuditingDataEnabled;

        /// <summary>
        /// With auditing disabled, the returned object carries only the flag, so no user, menu or
        /// address data is kept and Commit skips all audit work.
        /// </summary>
        public static LogData CreateLogData(string iPAddress, int userCode, int menuCode, string userNameWin, bool IsAuditingDataEnabled)
        {
            if (IsAuditingDataEnabled)
                return new LogData()
                {
                    IPAddress = iPAddress,
                    UserCode = userCode,
                    MenuCode = menuCode,
                    UserNameWin = userNameWin,
                    IsAuditingDataEnabled = true
                };
            else
            {
                return new LogData()
                {
                    IsAuditingDataEnabled = false
                };
            }
        }
    }
    
    /// <summary>
    /// Repository getters never cache, so two reads of the same property give two instances that
    /// share one context and one change tracker.
    /// </summary>
    public class UnitOfWork : IUnitOfWork, IDisposable
    {
        /// <summary>
        /// Cleared on dispose, which is what makes a second Dispose call a no-op.
        /// </summary>
        private RecruitmentContext _context;
        /// <summary>
        /// Read from ConnectionManager on every access, so each audit repository created below uses
        /// whatever value it holds at that moment.
        /// </summary>
        private string LoggingConnectionString
        {
            get
            {
                return ConnectionManager.BranchLogConnectionString;
            }
        }

        /// <summary>
        /// Must be assigned before Commit for auditing to happen; left null, Commit only saves.
        /// </summary>
        public LogData LogData { get; set; }
        public UnitOfWork(RecruitmentContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit Dispose path releases the context; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// Returns the number of rows SaveChanges reports; auditing never changes that value.
        /// </summary>
        public int Commit()
        {
            bool IsAuditingDataEnabled = false;
            List<AuditDataModel> logEntries = new List<AuditDataModel>();
            try
            {
                // Auditing needs both a LogData instance and its flag set.
                IsAuditingDataEnabled = LogData != null && LogData.IsAuditingDataEnabled;


                if (IsAuditingDataEnabled)
                {
                    // Entries must be gathered before SaveChanges, because after a save EF Core
                    // marks tracked entries Unchanged and the pending changes could no longer be
                    // found.
                    logEntries = GetLogEntries();
                }

            }
            catch (Exception)
            {
            }

            // Unlike the audit steps, failures here are not caught and reach the caller, and
            // nothing is logged for a failed save.
            var retVal = _context.SaveChanges();


            // For example, a commit with auditing on but nothing changed returns 0 and writes no
            // audit rows.
            if (IsAuditingDataEnabled && retVal > 0)
            {
                LogSaveChangesData(logEntries);

            }

            return retVal;
        }


        /// <summary>
        /// Builds audit records for the pending changes, looking up the user and menu names named
        /// by LogData codes; any exception yields an empty list.
        /// </summary>
        private List<AuditDataModel> GetLogEntries()
        {
            try
            {
                // Unchanged and Detached entries are left out, since they have nothing to record.
                var auditableEntries = _context.ChangeTracker.Entries()
                .Where(p => p.State == Microsoft.EntityFrameworkCore.EntityState.Added || p.State == Microsoft.EntityFrameworkCore.EntityState.Modified || p.State == Microsoft.EntityFrameworkCore.EntityState.Deleted)
                .ToList();

                // Returning early skips the user and menu queries when there is nothing to audit.
                if (auditableEntries.Count == 0)
                {
                    return new List<AuditDataModel>();
                }

                // These queries run on the same context whose changes are pending. If either finds
                // no row, reading Name below throws and the catch returns an empty list, so the
                // commit proceeds unaudited.
                var user = _context.SecurityUser.SingleOrDefault(p => p.SecurityUserCode == LogData.UserCode);
                var menu = _context.SystemMenu.SingleOrDefault(p => p.SystemMenuCode == LogData.MenuCode);

                // Writes into the shared LogData object, so the descriptions stay on it after
                // Commit returns.
                LogData.UserDescription = user.Name;
                LogData.UserDescriptionAr = user.Arabic_Name;

                LogData.MenuDescription = menu.Name;
                LogData.MenuDescriptionAr = menu.Arabic_Name;

                LogDataModel logData = new LogDataModel();


                // The audit repository works against the logging connection string rather than the
                // recruitment context.
                AuditingDataRepository auditingDataRepository = new AuditingDataRepository(LoggingConnectionString);

                // The LogDataModel filled from LogData here is what accompanies the tracked
                // entries when the audit records are built.
                auditingDataRepository.CopyObject<LogDataModel>(LogData, ref logData);

                return auditingDataRepository.GetLogEntries(auditableEntries, logData);

            }
            catch (System.Exception)
            {
                return new List<AuditDataModel>();
            }


        }

        /// <summary>
        /// Runs only after a successful save; a failure to write the log is swallowed so the caller
        /// still sees the save result.
        /// </summary>
        private void LogSaveChangesData(List<AuditDataModel> logEntries)
        {
            try
            {
                AuditingDataRepository auditingDataRepository = new AuditingDataRepository(LoggingConnectionString);

                auditingDataRepository.Log(logEntries);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This is the start of the repository accessors; each builds its repository on _context at
        /// call time.
        /// </summary>
        public ICommonRepo CommonRepo { get { return new CommonRepo(_context); } }

        public IConfigParametersRepo ConfigParameterRepository { get { return new ConfigParametersRepo(_context); } }

        /// <summary>
        /// Lookup entities from CompanySize through JobType, plus JobOfferParameterGroup, are
        /// exposed through GenericAuditRepository.
        /// </summary>
        public IGenericAuditRepository<CompanySize> CompanySizeRepository { get { return new GenericAuditRepository<CompanySize>(_context); } }

        public IGenericAuditRepository<CompanyDomain> CompanyDomainRepository { get { return new GenericAuditRepository<CompanyDomain>(_context); } }

        public IGenericAuditRepository<PersonalInterviewStages> PersonalInterviewStagesRepository { get { return new GenericAuditRepository<PersonalInterviewStages>(_context); } }
        public IGenericAuditRepository<ReasonsRejectHiring> ReasonsRejectHiringRepository { get { return new GenericAuditRepository<ReasonsRejectHiring>(_context); } }

        public IGenericAuditRepository<DAL.Recruitment.Entities.RecruitRequiredFiles> RecruitRequiredFilesRepository { get { return new GenericAuditRepository<DAL.Recruitment.Entities.RecruitRequiredFiles>(_context); } }
        public IGenericAuditRepository<JobCategory> JobCategoryRepository { get { return new GenericAuditRepository<JobCategory>(_context); } }
        public IGenericAuditRepository<VisaStatus> VisaStatusRepository { get { return new GenericAuditRepository<VisaStatus>(_context); } }
        public IGenericAuditRepository<WorkSite> WorkSiteRepository { get { return new GenericAuditRepository<WorkSite>(_context); } }
        public IGenericAuditRepository<JobRole> JobRoleRepository { get { return new GenericAuditRepository<JobRole>(_context); } }

        public IGenericAuditRepository<DAL.Recruitment.Entities.JobType> JobTypeRepository { get { return new GenericAuditRepository<DAL.Recruitment.Entities.JobType>(_context); } }

        /// <summary>
        /// Evaluation and job offer entities use GenericRepository rather than the audit variant.
        /// </summary>
        public IGenericRepository<EvaluationParameter> EvaluationParameterRepository
        {
            get { return new GenericRepository<DAL.Recruitment.Entities.EvaluationParameter>(_context); }
        }

        public IGenericRepository<EvaluationParameterChoice> EvaluationParameterChoiceRepository
        {
            get { return new GenericRepository<DAL.Recruitment.Entities.EvaluationParameterChoice>(_context); }
        }

        public IGenericRepository<EvaluationInterviewStage> EvaluationInterviewStageRepository
        {
            get
            {
                return new GenericRepository<DAL.Recruitment.Entities.EvaluationInterviewStage>(_context);
            }
        }

        public IGenericRepository<ParameterType> ParameterTypeRepository { get { return new GenericRepository<DAL.Recruitment.Entities.ParameterType>(_context); } }

        public IGenericRepository<HirinigDetails> HirinigDetailsRepository
        {
            get { return new GenericRepository<DAL.Recruitment.Entities.HirinigDetails>(_context); }
        }

        public IGenericRepository<JobOfferParameter> JobOfferParameterRepository
        {
            get
            {
                return new GenericRepository<DAL.Recruitment.Entities.JobOfferParameter>(_context);
            }
        }

        public IGenericRepository<RecruitJobOfferParameter> RecruitJobOfferParameterRepository { get { return new GenericRepository<DAL.Recruitment.Entities.RecruitJobOfferParameter>(_context); } }


        public IGenericAuditRepository<JobOfferParameterGroup> JobOfferParameterGroupRepository
        {
            get
            {
                return new GenericAuditRepository<DAL.Recruitment.Entities.JobOfferParameterGroup>(_context);
            }
        }

        public IGenericRepository<RecEndorsement> EndorsementRepository { get { return new GenericRepository<DAL.Recruitment.Entities.RecEndorsement>(_context); } }

        /// <summary>
        /// Position is exposed only through a read repository interface, so callers get no write
        /// operations on it through this unit of work.
        /// </summary>
        public IGenericReadRepository<Position> PositionRepository { get { return new GenericReadRepository<Position>(_context); } }

        public IGenericRepository<RecruitJobOnlineColumn> RecruitJobOnlineColumnRepository { get { return new GenericRepository<DAL.Recruitment.Entities.RecruitJobOnlineColumn>(_context); } }

        /// <summary>
        /// From here on, the entities have dedicated repository classes; their specific queries are
        /// defined in those classes, still over the shared context.
        /// </summary>
        public IQuestionTemplateRepository<QuestionTemplate> QuestionTemplateRepository { get { return new QuestionTemplateRepository(_context); } }

        public IRecruitJobRepository<RecruitJob> RecruitJobRepository { get { return new RecruitJobRepository(_context); } }
        public IRecruitJobStagesRepository<RecruitJobStages> RecruitJobStagesRepository { get { return new RecruitJobStagesRepository(_context); } }
        public IPersonalInterviewStageRepository<PersonalInterviewStages> PersonalInterviewStageRepository { get { return new PersonalInterviewStageRepository(_context); } }
        public IApplyForJobsRepository<ApplyForJob> ApplyForJobsRepository { get { return new ApplyForJobsRepository(_context); } }
        public IRecruitEmployeeRepository<RecruitEmployee> RecruitEmployeeRepository { get { return new RecruitEmployeeRepository(_context); } }
        public IJobApplyingStagesRepository<JobApplyingStages> JobApplyingStagesRepository { get { return new JobApplyingStagesRepository(_context); } }

        public IRecruitJobQuestionRepository<RecruitJobQuestion> RecruitJobQuestionRepository { get { return new RecruitJobQuestionRepository(_context); } }
        public IForeignerJobStagesRepository ForeignerJobStagesRepository {
            get
            {
                return new ForeignerJobStagesRepository(_context);
            }
        }
        public IEmailTemplateLevelRepository<EmailTemplateLevel> EmailTemplateLevelRepository { get { return new EmailTemplateLevelRepository(_context); } }

        public IRecruitJobAnswerRepository<RecruitJobAnswer> RecruitJobAnswerRepository { get { return new RecruitJobAnswerRepository(_context); } }
        public IForeignerUsersRepository<ForeignerUser> ForeignerUsersRepository { get { return new ForeignerUsersRepository(_context); } }
        public INotificationRepository<Notification> notificationRepository
        {
            get
            {
                return new NotificationRepository(_context);
            }
        }

        public ISecurityUserRepository<SecurityUser> SecurityUserRepository { get { return new SecurityUserRepository(_context); } }

        public ICandidateApplyingStagesRepository CandidateApplyingStagesRepository { get { return new CandidateApplyingStagesRepository(_context); } }
        public IRecruitEmployeeDataRepository RecruitEmployeeDataRepository { get { return new RecruitEmployeeDataRepository(_context); } }

        /// <summary>
        /// The CV bank reuses the RecruitEmployee entity with its own repository, separate from
        /// RecruitEmployeeRepository.
        /// </summary>
        public ICVBankRepository<RecruitEmployee> CVBankRepository { get { return new CVBankRepository(_context); } }

        public ITermAndConditionRepository<TermAndCondition> TermAndConditionRepository
        {
            get
            {
                return new TermAndConditionRepository(_context);
            }
        }

        /// <summary>
        /// Like every accessor here, this creates a new instance on each read, so callers that need
        /// one instance across several calls should keep a reference.
        /// </summary>
        public IInterviewScheduleRepository InterviewScheduleRepository
        {
            get
            {
                return new InterviewScheduleRepository(_context);
            }
        }


    }
}
