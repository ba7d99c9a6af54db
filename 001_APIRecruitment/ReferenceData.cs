/*
 * Seeds an empty recruitment database with lookup rows: question types, three configuration flags,
 * a blank recruitment terms row, two evaluation parameter types and default email templates.
 * Ensure is called once at startup with a scoped context. AddTemplate only stages an entity, and
 * the single SaveChanges at the end writes all rows together.
 */
using System.Linq;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;

namespace API.Recruitment
{
    public static class ReferenceData
    {
        public static void Ensure(RecruitmentContext context)
        {
            // EnsureCreated builds the schema from the model only when the database does not
            // exist; it applies no migrations to an existing one.
            context.Database.EnsureCreated();
            // Question types are the only marker checked. If any exist, nothing else is seeded
            // either, even when other tables are empty, so a second start adds no duplicates.
            if (context.Set<QuestionType>().Any())
                return;
            // Each question type code is the int value of its QuestionTypes member, stored with an
            // English and an Arabic name.
            context.Set<QuestionType>().AddRange(
                new QuestionType { QuestionTypeCode = (int)QuestionTypes.OpenQuestion, Name = "Open question", Arabic_Name = "سؤال مفتوح" },
                new QuestionType { QuestionTypeCode = (int)QuestionTypes.ClosedQuestion, Name = "Closed question", Arabic_Name = "سؤال مغلق" },
                new QuestionType { QuestionTypeCode = (int)QuestionTypes.NumRangeQuestion, Name = "Number range question", Arabic_Name = "سؤال نطاق رقمي" },
                new QuestionType { QuestionTypeCode = (int)QuestionTypes.DateRangeQuestion, Name = "Date range question", Arabic_Name = "سؤال نطاق تاريخ" },
                new QuestionType { QuestionTypeCode = (int)QuestionTypes.MultiChoiceQuestion, Name = "Multiple choice question", Arabic_Name = "سؤال اختيار من متعدد" });
            context.Set<ConfigParameter>().AddRange(
                new ConfigParameter { ConfigKey = "AzureWorked", ConfigValue = "False" },
                new ConfigParameter { ConfigKey = ConfigParametersKeys.Rec_ManagerScheduleinterviews, ConfigValue = "False" },
                new ConfigParameter { ConfigKey = "AddingJobOfferRequest", ConfigValue = "False" });
            context.TermsAndConditions.Add(new TermAndCondition { IsRecruitment = true, TermsAndConditions = "", Arabic_TermsAndConditions = "" });
            // Codes 1 (Degree) and 2 (Choices) are literals, so any code comparing
            // ParameterTypeCode must use the same numbers.
            context.ParameterTypes.AddRange(
                new ParameterType { ParameterTypeCode = 1, Name = "Degree", Arabic_Name = "درجة" },
                new ParameterType { ParameterTypeCode = 2, Name = "Choices", Arabic_Name = "اختيارات" });
            // Shared tail for two bodies. Its leading space makes it follow the first sentence,
            // e.g. "...waiting for an interview. Stage: ...".
            const string stage = " Stage: @Model.StageName (@Model.StageNumber of @Model.StageCount), job: @Model.RecruitmentJobNameEn.";
            // Bodies use @Model.X placeholders whose names match properties of field classes such
            // as InterviewStageFields, RecruitmentEvaluationFields and ResetPasswordFieldsDto;
            // subjects have no placeholders.
            AddTemplate(context, EmailTemplateCodes.CandidateEvaluationAccepted, "Your application was accepted", "Dear @Model.CandidateName, your application has been accepted.");
            AddTemplate(context, EmailTemplateCodes.CandidateEvaluationRejected, "Your application", "Dear @Model.CandidateName, we regret that your application was not accepted.");
            AddTemplate(context, EmailTemplateCodes.CongratulationMessage, "Congratulations", "Dear @Model.CandidateName, congratulations, you passed stage @Model.StageName (@Model.StageNumber of @Model.StageCount).");
            AddTemplate(context, EmailTemplateCodes.RegretsMessage, "Interview result", "Dear @Model.CandidateName, we regret that you did not pass stage @Model.StageName.");
            AddTemplate(context, EmailTemplateCodes.RecruitmentUserInterview, "Candidate interview", "Candidate @Model.CandidateName is waiting for an interview." + stage);
            AddTemplate(context, EmailTemplateCodes.UserCandidateRecruitment, "New candidate", "Candidate @Model.CandidateName was accepted for recruitment." + stage);
            AddTemplate(context, EmailTemplateCodes.Rec_NotificationScheduleInterviews, "Interview schedule", "Please schedule the interview of @Model.CandidateName, stage @Model.StageName, job @Model.RecruitmentJobNameEn.");
            AddTemplate(context, EmailTemplateCodes.Rec_NotificationOfSelectionFromCompleteHiringData, "Selected for hiring", "Congratulations, you were selected. Please find the required files attached and complete your hiring data.");
            AddTemplate(context, EmailTemplateCodes.Rec_NotificationOfSelectionforhiringProcedures, "Hiring procedures", "A candidate was selected; please start the hiring procedures.");
            // This code is a bare number cast to EmailTemplateCodes; its @Model.Password
            // placeholder matches ResetPasswordFieldsDto.Password.
            AddTemplate(context, (EmailTemplateCodes)342, "Your new password", "Dear @Model.CandidateName, your new password is @Model.Password");
            context.SaveChanges();
        }

        /// <summary>
        /// Stages one default template for the given code, storing the enum as its int value;
        /// nothing is saved until Ensure calls SaveChanges.
        /// </summary>
        private static void AddTemplate(RecruitmentContext context, EmailTemplateCodes code, string subject, string body)
        {
            context.EmailTemplates.Add(new EmailTemplate { EmailTemplateTypeCode = (int)code, IsDefault = true, Subject = subject, Body = body });
        }
    }
}
