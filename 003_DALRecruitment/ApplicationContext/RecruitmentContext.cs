/*
 * Defines the Entity Framework Core session for the recruitment database. The constructor takes
 * externally built options, each DbSet exposes one entity set, and model building adds conventions
 * and relationships. ConfigureConventions maps DateTime and DateTime? properties to a timestamp
 * column without time zone. OnModelCreating makes each IAudit entity's Audit property a required
 * owned type, sets one composite key and wires relationships. Reference links use Restrict delete,
 * while collection links keep EF's default; a raw SQL scalar helper delegates to a shared
 * extension.
 */
using System;
using System.Linq;
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.ApplicationContext
{
    /// <summary>
    /// One instance is one unit of work: changes tracked through any DbSet below are written
    /// together by a single SaveChanges call.
    /// </summary>
    public class RecruitmentContext : DbContext
    {
        /// <summary>
        /// Provider and connection settings come only from the passed options; this class sets
        /// neither itself.
        /// </summary>
        public RecruitmentContext(DbContextOptions<RecruitmentContext> options) : base(options)
        {
        }

        /// <summary>
        /// Passes the SQL text unchanged to DbContextExtensions and returns one untyped object,
        /// which the caller must cast.
        /// </summary>
        public object GetSqlQueryScalar(string sql) => DALTATO.ExtensionMethods.DbContextExtensions.GetSqlQueryScalar(this, sql);

        /// <summary>
        /// Code queries through these property names, and by EF convention each name is also the
        /// default table name unless an attribute or fluent mapping gives the entity another name.
        /// </summary>
        public DbSet<ApplyForJob> ApplyForJobs { get; set; }
        public DbSet<Branch> Branches { get; set; }
        public DbSet<City> Cities { get; set; }
        /// <summary>
        /// Names mix plain and Rec_-prefixed forms, such as Rec_ClosedAnswers for ClosedAnswer;
        /// renaming one changes both the LINQ member and the default table name.
        /// </summary>
        public DbSet<ClosedAnswer> Rec_ClosedAnswers { get; set; }
        public DbSet<CompanyDomain> CompanyDomains { get; set; }
        public DbSet<CompanySize> CompanySizes { get; set; }
        public DbSet<ConfigParameter> ConfigParameter { get; set; }
        public DbSet<ContactType> ContactTypes { get; set; }
        public DbSet<Country> Countries { get; set; }
        public DbSet<DateRangeAnswer> Rec_DateRangeAnswers { get; set; }
        public DbSet<EducationStatus> EducationStatuses { get; set; }
        public DbSet<EmailTemplate> EmailTemplates { get; set; }
        public DbSet<EmailTemplateLevel> EmailTemplateLevels { get; set; }
        public DbSet<Employee> Employees { get; set; }
        public DbSet<EvaluationInterviewStage> EvaluationInterviewStages { get; set; }
        public DbSet<EvaluationParameter> Rec_EvaluationParameters { get; set; }
        public DbSet<EvaluationParameterChoice> EvaluationParameterChoices { get; set; }
        public DbSet<ForeignerJobStage> ForeignerJobStages { get; set; }
        public DbSet<ForeignerUser> ForeignerUsers { get; set; }
        public DbSet<Grade> Grades { get; set; }
        public DbSet<HirinigDetails> HirinigDetails { get; set; }
        public DbSet<HirinigRequiredFile> HirinigRequiredFiles { get; set; }
        public DbSet<InterviewSchedule> InterviewSchedules { get; set; }
        public DbSet<JobApplyingStageDetail> JobApplyingStageDetails { get; set; }
        public DbSet<JobApplyingStageEvaluation> JobApplyingStageEvaluations { get; set; }
        public DbSet<JobApplyingStageFiles> JobApplyingStageFiles { get; set; }
        public DbSet<JobApplyingStages> JobApplyingStages { get; set; }
        public DbSet<JobCategory> JobCategories { get; set; }
        public DbSet<JobOffer> JobOffers { get; set; }
        public DbSet<JobOfferDetail> JobOfferDetails { get; set; }
        public DbSet<JobOfferParameter> JobOfferParameters { get; set; }
        public DbSet<JobOfferParameterGroup> JobOfferParameterGroups { get; set; }
        public DbSet<JobRole> JobRoles { get; set; }
        public DbSet<JobType> JobTypes { get; set; }
        public DbSet<MaritalStatus> MaritalStatuses { get; set; }
        public DbSet<Military> Militaries { get; set; }
        public DbSet<MultiChoiceAnswer> Rec_MultiChoiceAnswers { get; set; }
        public DbSet<Nationality> Nationalities { get; set; }
        public DbSet<Notification> Notifications { get; set; }
        /// <summary>
        /// Unlike the other three template answer sets (Rec_ClosedAnswers, Rec_DateRangeAnswers,
        /// Rec_MultiChoiceAnswers), this one has no Rec_ prefix.
        /// </summary>
        public DbSet<NumRangeAnswer> NumRangeAnswers { get; set; }
        public DbSet<ParameterType> ParameterTypes { get; set; }
        public DbSet<PersonalInterviewStages> Rec_PersonalInterviewStages { get; set; }
        public DbSet<Position> Positions { get; set; }
        public DbSet<QuestionTemplate> Rec_QuestionTemplates { get; set; }
        public DbSet<QuestionTemplatePositions> Rec_QuestionTemplatePositions { get; set; }
        public DbSet<QuestionType> Rec_QuestionTypes { get; set; }
        public DbSet<ReasonsRejectHiring> ReasonsRejectHirings { get; set; }
        public DbSet<RecEndorsement> RecEndorsements { get; set; }
        public DbSet<RecruitClosedAnswer> RecruitClosedAnswers { get; set; }
        public DbSet<RecruitDateRangeAnswer> RecruitDateRangeAnswers { get; set; }
        public DbSet<RecruitEmployee> RecruitEmployees { get; set; }
        public DbSet<RecruitEmployeeCertificate> RecruitEmployeeCertificates { get; set; }
        public DbSet<RecruitEmployeeContact> RecruitEmployeeContacts { get; set; }
        public DbSet<RecruitEmployeeEducation> RecruitEmployeeEducations { get; set; }
        public DbSet<RecruitEmployeeExperiance> RecruitEmployeeExperiances { get; set; }
        public DbSet<RecruitEmployeeReference> RecruitEmployeeReferences { get; set; }
        public DbSet<RecruitEmployeeSkill> RecruitEmployeeSkills { get; set; }
        public DbSet<RecruitEmployeeTraining> RecruitEmployeeTrainings { get; set; }
        public DbSet<RecruitEmployeeUndeclaredPosition> RecruitEmployeeUndeclaredPositions { get; set; }
        public DbSet<RecruitJob> RecruitJobs { get; set; }
        public DbSet<RecruitJobAnswer> RecruitJobAnswers { get; set; }
        public DbSet<RecruitJobBranch> RecruitJobBranchs { get; set; }
        public DbSet<RecruitJobCountry> RecruitJobCountrys { get; set; }
        /// <summary>
        /// These names must be used exactly as declared, e.g. RecruitJobEducationss and
        /// RecruitJobStagess, in queries and in the tables they map to by default.
        /// </summary>
        public DbSet<RecruitJobEducation> RecruitJobEducationss { get; set; }
        public DbSet<RecruitJobNationality> RecruitJobNationalitiess { get; set; }
        public DbSet<RecruitJobOfferParameter> RecruitJobOfferParameters { get; set; }
        public DbSet<RecruitJobOnlineColumn> RecruitJobOnlineColumns { get; set; }
        public DbSet<RecruitJobQuestion> RecruitJobQuestions { get; set; }
        public DbSet<RecruitJobStages> RecruitJobStagess { get; set; }
        public DbSet<RecruitMultiChoiceAnswer> RecruitMultiChoiceAnswers { get; set; }
        public DbSet<RecruitNumRangeAnswer> RecruitNumRangeAnswers { get; set; }
        public DbSet<RecruitRequiredFiles> RecruitRequiredFiles { get; set; }
        /// <summary>
        /// SecUserGeneralType, SecurityGroup, SecurityUser, SecurityUserBranch, SystemMenu and
        /// ConfigParameter keep singular property names, so their default table names are singular
        /// too.
        /// </summary>
        public DbSet<SecUserGeneralType> SecUserGeneralType { get; set; }
        public DbSet<SecurityGroup> SecurityGroup { get; set; }
        public DbSet<SecurityUser> SecurityUser { get; set; }
        public DbSet<SecurityUserBranch> SecurityUserBranch { get; set; }
        public DbSet<ShowOnlineRecruitColumn> ShowOnlineRecruitColumns { get; set; }
        public DbSet<SkillLevel> SkillLevels { get; set; }
        public DbSet<SystemMenu> SystemMenu { get; set; }
        public DbSet<TermAndCondition> TermsAndConditions { get; set; }
        public DbSet<VisaStatus> VisaStatuses { get; set; }
        public DbSet<WorkSite> WorkSites { get; set; }

        /// <summary>
        /// Runs before entity configuration, so these column types apply model-wide and no entity
        /// has to set them property by property.
        /// </summary>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // Every non-nullable DateTime property in any entity gets this column type.
            configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
            // The same column type for nullable DateTime properties, declared on its own line.
            configurationBuilder.Properties<DateTime?>().HaveColumnType("timestamp without time zone");
        }

        /// <summary>
        /// Runs when EF builds the model; entity types named by the DbSet properties above are
        /// already registered, so the loop below finds them.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToList snapshots the matching entity types first, because the loop body adds the
            // owned Audit type to the model, and enumerating the live set while it grows could
            // fail. Only CLR types assignable to IAudit are picked.
            foreach (var type in modelBuilder.Model.GetEntityTypes().Select(p => p.ClrType).Where(p => typeof(IAudit).IsAssignableFrom(p)).ToList())
            {
                // As an owned type, Audit needs no key of its own, and its fields are stored as
                // columns in the owning entity's table.
                modelBuilder.Entity(type).OwnsOne(typeof(Audit), nameof(IAudit.Audit));
                // Marks the owned navigation as required, so EF always materializes an Audit
                // instance for these entities, even when all its columns are null.
                modelBuilder.Entity(type).Navigation(nameof(IAudit.Audit)).IsRequired();
            }
            // Keyed by the pair of codes: one user code may repeat with different general type
            // codes, e.g. (5,1) and (5,2), but a second (5,1) row is rejected.
            modelBuilder.Entity<SecUserGeneralType>().HasKey(p => new { p.SecurityUserCode, p.GeneralTypeCode });
            // RecruitJob.ApplyForJobs is the inverse collection; with Restrict, deleting a job
            // that still has applications fails instead of cascading to them.
            modelBuilder.Entity<ApplyForJob>().HasOne(p => p.RecruitJobNavigation).WithMany(p => p.ApplyForJobs).HasForeignKey(p => p.RecruitJobCode).OnDelete(DeleteBehavior.Restrict);
            // WithMany() with no argument means ForeignerUser has no collection back to its
            // applications; the link is navigable only from ApplyForJob. The same pattern recurs
            // in most references below.
            modelBuilder.Entity<ApplyForJob>().HasOne(p => p.ForeignerUserNavigation).WithMany().HasForeignKey(p => p.ForeignerUserCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<ApplyForJob>().HasOne(p => p.PersonalInterviewStagesNavigation).WithMany().HasForeignKey(p => p.PersonalInterviewStageCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<EmailTemplateLevel>().HasOne(p => p.EmailTemplateNavigation).WithMany().HasForeignKey(p => p.EmailTemplateCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<EvaluationInterviewStage>().HasOne(p => p.EvaluationParameterNavigation).WithMany().HasForeignKey(p => p.EvaluationParameterCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<ForeignerJobStage>().HasOne(p => p.PersonalInterviewStageNavigation).WithMany().HasForeignKey(p => p.PersonalInterviewStageCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<HirinigDetails>().HasOne(p => p.ReasonsRejectHiringNavigation).WithMany().HasForeignKey(p => p.RejectHiringCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<HirinigRequiredFile>().HasOne(p => p.RecruitRequiredFilesNavigation).WithMany().HasForeignKey(p => p.RecruitRequiredFileCode).OnDelete(DeleteBehavior.Restrict);
            // Like ApplyForJob, a stage row links to its job, user and interview stage, and only
            // the job side has an inverse collection.
            modelBuilder.Entity<JobApplyingStages>().HasOne(p => p.RecruitJobNavigation).WithMany(p => p.JobApplyingStages).HasForeignKey(p => p.RecruitJobCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<JobApplyingStages>().HasOne(p => p.ForeignerUserNavigation).WithMany().HasForeignKey(p => p.ForeignerUserCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<JobApplyingStages>().HasOne(p => p.PersonalInterviewStagesNavigation).WithMany().HasForeignKey(p => p.PersonalInterviewStageCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<Position>().HasOne(p => p.JobCategoryNavigation).WithMany().HasForeignKey(p => p.JobCategoryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<QuestionTemplate>().HasOne(p => p.QuestionTypeNavigation).WithMany().HasForeignKey(p => p.QuestionTypeCode).OnDelete(DeleteBehavior.Restrict);
            // RecruitEmployee links to seven lookup and parent tables, all restricted;
            // ForeignerUser.RecruitEmployees is the only inverse among them.
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.ForeignerUserNavigation).WithMany(p => p.RecruitEmployees).HasForeignKey(p => p.ForeignerUserCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.CountryNavigation).WithMany().HasForeignKey(p => p.CountryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.CityNavigation).WithMany().HasForeignKey(p => p.CityCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.NationalityNavigation).WithMany().HasForeignKey(p => p.NationalityCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.VisaStatusNavigation).WithMany().HasForeignKey(p => p.VisaStatusCode).OnDelete(DeleteBehavior.Restrict);
            // The key property is named explicitly because its name does not follow the
            // navigation's name.
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.MaritalStatuNavigation).WithMany().HasForeignKey(p => p.MaritalCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployee>().HasOne(p => p.MilitaryNavigation).WithMany().HasForeignKey(p => p.MilitaryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeContact>().HasOne(p => p.ContactTypeNavigation).WithMany().HasForeignKey(p => p.ContactTypeCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeEducation>().HasOne(p => p.EducationStatusNavigation).WithMany().HasForeignKey(p => p.EducationStatusCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeEducation>().HasOne(p => p.CountryNavigation).WithMany().HasForeignKey(p => p.CountryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeEducation>().HasOne(p => p.GradeNavigation).WithMany().HasForeignKey(p => p.GradeCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeExperiance>().HasOne(p => p.PositionCodeNavigation).WithMany().HasForeignKey(p => p.PositionCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeExperiance>().HasOne(p => p.CompanyDomainCodeNavigation).WithMany().HasForeignKey(p => p.CompanyDomainCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitEmployeeExperiance>().HasOne(p => p.CompanySizeCodeNavigation).WithMany().HasForeignKey(p => p.CompanySizeCode).OnDelete(DeleteBehavior.Restrict);
            // This navigation is named Rec_SkillLevel, without the Navigation suffix used
            // elsewhere; its key is still SkillLevelCode.
            modelBuilder.Entity<RecruitEmployeeSkill>().HasOne(p => p.Rec_SkillLevel).WithMany().HasForeignKey(p => p.SkillLevelCode).OnDelete(DeleteBehavior.Restrict);
            // Position.RecruitJobs is the inverse, so a position lists its jobs, and a position
            // with jobs cannot be deleted.
            modelBuilder.Entity<RecruitJob>().HasOne(p => p.PositionNavigation).WithMany(p => p.RecruitJobs).HasForeignKey(p => p.PositionCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJob>().HasOne(p => p.WorkSiteNavigation).WithMany().HasForeignKey(p => p.WorkSiteCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJob>().HasOne(p => p.JobCategoryNavigation).WithMany().HasForeignKey(p => p.JobCategoryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJobAnswer>().HasOne(p => p.RecruitJobNavigation).WithMany(p => p.RecruitJobAnswers).HasForeignKey(p => p.RecruitJobCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJobAnswer>().HasOne(p => p.QuestionTemplateNavigation).WithMany().HasForeignKey(p => p.QuestionTemplateCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJobCountry>().HasOne(p => p.CountryNavigation).WithMany().HasForeignKey(p => p.CountryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJobOfferParameter>().HasOne(p => p.JobOfferParameterNavigation).WithMany().HasForeignKey(p => p.JobOfferParameterCode).OnDelete(DeleteBehavior.Restrict);
            // This link to RecruitJob has no inverse collection, so RecruitJob does not reach its
            // online columns through this relationship.
            modelBuilder.Entity<RecruitJobOnlineColumn>().HasOne(p => p.Rec_RecruitJobNavigation).WithMany().HasForeignKey(p => p.RecruitJobCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJobOnlineColumn>().HasOne(p => p.ShowOnlineRecruitColumnNavigation).WithMany().HasForeignKey(p => p.RecruitColumnCode).OnDelete(DeleteBehavior.Restrict);
            // QuestionTemplate.RecruitJobQuestions is the inverse, so a template still used by job
            // questions cannot be deleted.
            modelBuilder.Entity<RecruitJobQuestion>().HasOne(p => p.QuestionTemplateNavigation).WithMany(p => p.RecruitJobQuestions).HasForeignKey(p => p.QuestionTemplateCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<RecruitJobStages>().HasOne(p => p.PersonalInterviewStagesNavigation).WithMany().HasForeignKey(p => p.PersonalInterviewStageCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<WorkSite>().HasOne(p => p.CountryNavigation).WithMany().HasForeignKey(p => p.CountryCode).OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<WorkSite>().HasOne(p => p.CityNavigation).WithMany().HasForeignKey(p => p.CityCode).OnDelete(DeleteBehavior.Restrict);
            // From here on, links are declared from the parent's collection with WithOne() and no
            // back reference, and without OnDelete. EF's default therefore applies: cascade when
            // the foreign key is required, client set-null when it is optional.
            modelBuilder.Entity<EvaluationParameter>().HasMany(p => p.EvaluationParameterChoices).WithOne().HasForeignKey(p => p.EvaluationParameterCode);
            // AutoInclude loads the choices with every EvaluationParameter query without an
            // explicit Include; a query can opt out with IgnoreAutoIncludes.
            modelBuilder.Entity<EvaluationParameter>().Navigation(p => p.EvaluationParameterChoices).AutoInclude();
            // Each HirinigRequiredFile thus has two parents: its hiring detail here through
            // HirinigDetailCode, and a required-file row through the restricted link configured
            // above.
            modelBuilder.Entity<HirinigDetails>().HasMany(p => p.HirinigRequiredFiles).WithOne().HasForeignKey(p => p.HirinigDetailCode);
            modelBuilder.Entity<JobApplyingStageDetail>().HasMany(p => p.JobApplyingStageEvaluations).WithOne().HasForeignKey(p => p.JobApplyingStageDetailCode);
            // A JobApplyingStages row has two child collections, details and
            // InterviewScheduleNavigation, both keyed by JobApplyingStageCode.
            modelBuilder.Entity<JobApplyingStages>().HasMany(p => p.JobApplyingStageDetails).WithOne().HasForeignKey(p => p.JobApplyingStageCode);
            modelBuilder.Entity<JobApplyingStages>().HasMany(p => p.InterviewScheduleNavigation).WithOne().HasForeignKey(p => p.JobApplyingStageCode);
            modelBuilder.Entity<JobOffer>().HasMany(p => p.JobOfferDetails).WithOne().HasForeignKey(p => p.JobOfferCode);
            // The four answer collections and the position links all use the same foreign key
            // name, QuestionTemplateCode, on different child tables.
            modelBuilder.Entity<QuestionTemplate>().HasMany(p => p.MultiChoiceAnswers).WithOne().HasForeignKey(p => p.QuestionTemplateCode);
            modelBuilder.Entity<QuestionTemplate>().HasMany(p => p.ClosedAnswers).WithOne().HasForeignKey(p => p.QuestionTemplateCode);
            modelBuilder.Entity<QuestionTemplate>().HasMany(p => p.NumRangeAnswers).WithOne().HasForeignKey(p => p.QuestionTemplateCode);
            modelBuilder.Entity<QuestionTemplate>().HasMany(p => p.DateRangeAnswers).WithOne().HasForeignKey(p => p.QuestionTemplateCode);
            modelBuilder.Entity<QuestionTemplate>().HasMany(p => p.QuestionTemplatePositions).WithOne().HasForeignKey(p => p.QuestionTemplateCode);
            modelBuilder.Entity<RecruitEmployee>().HasMany(p => p.RecruitEmployeeUndeclaredPositions).WithOne().HasForeignKey(p => p.RecruitEmployeeCode);
            // These eight collections, together with the four references above (ApplyForJob,
            // JobApplyingStages, RecruitJobAnswer, RecruitJobOnlineColumn), make RecruitJob the
            // principal of twelve relationships in this method. The eight follow the default
            // delete behavior, while the four restrict it.
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobStages).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobQuestions).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.JobOffers).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobBranchs).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobOfferParameters).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobCountries).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobEducations).WithOne().HasForeignKey(p => p.RecruitJobCode);
            modelBuilder.Entity<RecruitJob>().HasMany(p => p.RecruitJobNationalities).WithOne().HasForeignKey(p => p.RecruitJobCode);
            // These mirror the four template answer collections but hang off a job question, keyed
            // by RecruitJobQuestionCode.
            modelBuilder.Entity<RecruitJobQuestion>().HasMany(p => p.RecruitClosedAnswers).WithOne().HasForeignKey(p => p.RecruitJobQuestionCode);
            modelBuilder.Entity<RecruitJobQuestion>().HasMany(p => p.RecruitNumRangeAnswers).WithOne().HasForeignKey(p => p.RecruitJobQuestionCode);
            modelBuilder.Entity<RecruitJobQuestion>().HasMany(p => p.RecruitDateRangeAnswers).WithOne().HasForeignKey(p => p.RecruitJobQuestionCode);
            modelBuilder.Entity<RecruitJobQuestion>().HasMany(p => p.RecruitMultiChoiceAnswers).WithOne().HasForeignKey(p => p.RecruitJobQuestionCode);
        }
    }
}
