// Stand-in for the ERP framework's permission filter and codes (SharedKernel.Global.Filters); the attribute keeps its codes and lets the call through.
using Microsoft.AspNetCore.Mvc.Filters;

namespace SharedKernel.Global.Filters
{
    public class DALTATOPermissionActionAttribute : ActionFilterAttribute
    {
        public DALTATOPermissionActionAttribute(params int[] codes)
        {
            Codes = codes;
        }

        public int[] Codes { get; }
    }

    public static class DALTATOPermissions
    {
        public const int CVBank_GetAll = 5158;
        public const int CVBank_Save = 5159;
        public const int CVBank_GetById = 5160;
        public const int CVBank_Delete = 5161;
        public const int CVBank_Update = 5162;
        public const int Endorsement_Update = 5132;
        public const int EvaluationParameters_GetAll = 5108;
        public const int EvaluationParameters_Save = 5109;
        public const int EvaluationParameters_GetById = 5110;
        public const int EvaluationParameters_Update = 5111;
        public const int EvaluationParameters_Destroy = 5112;
        public const int InterviewSchedule_GetAll = 5164;
        public const int InterviewSchedule_Save = 5165;
        public const int InterviewStagesResult_GetAll = 5068;
        public const int InterviewStagesResult_Invitation = 5070;
        public const int InterviewStages_GetAll = 5058;
        public const int InterviewStages_Update = 5059;
        public const int InterviewStages_Save = 5060;
        public const int InterviewStages_GetById = 5061;
        public const int InterviewStages_Destroy = 5062;
    }

    public static class DALTATOSystemData
    {
        public static class PageActions
        {
            public const int Search = 5036;
            public const int New = 5037;
            public const int ViewFilterGuestionTemplate = 5038;
            public const int Remove = 5039;
            public const int Edit = 5040;
        }
    }

    public enum UserMenuApiCodes
    {
        viewRecruitRequiredFiles = 5137,
        addRecruitRequiredFile = 5138,
        viewRecruitRequiredFile = 5139,
        deleteRecruitRequiredFile = 5140,
        modifyRecruitRequiredFile = 5141,
        viewRecruitJobQuestions = 5048,
        addRecruitJobQuestion = 5049,
        viewRecruitJobQuestion = 5050,
        deleteRecruitJobQuestion = 5051,
        modifyRecruitJobQuestion = 5052,
        viewReasonsRejectHirings = 5102,
        addReasonsRejectHiring = 5103,
        viewReasonsRejectHiring = 5104,
        deleteReasonsRejectHiring = 5105,
        modifyReasonsRejectHiring = 5106,
        modifyForeignerJobStages = 5144,
        addForeignerJobStages = 5145,
        modifyTermAndCondition = 5155,
        viewResponsibleForEvaluationStages = 5167,
        modifyResponsibleForEvaluationStages = 5168
    }
}
