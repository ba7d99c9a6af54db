/*
 * Shared helpers for recruitment services, plus field holders whose properties fill email template
 * placeholders.
 */
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BLL.Recruitment.AppServices
{
    public class CommonFunctionsService
    {
        private readonly IUnitOfWork _unitOfWork;

        public CommonFunctionsService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Encodes text in URL-safe Base64: it takes the UTF-8 bytes, drops trailing '=' padding
        /// and swaps '+' and '/' for '-' and '_'. Null encodes as an empty string. Example: "ab"
        /// gives "YWI=", then "YWI".
        /// </summary>
        protected string EncryptUrl(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? string.Empty)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Stages one Notification per distinct user code, copying the template's subject and body
        /// as stored and stamping local time. Nothing is saved until the caller commits the unit of
        /// work.
        /// </summary>
        protected void SendNotificationToUsers(string url, int fromUserCode, int applyForJobCode, int personalInterviewStageCode, EmailTemplate emailTemplate, List<int> lstUser)
        {
            foreach (var userCode in lstUser.Distinct())
            {
                _unitOfWork.notificationRepository.Add(new Notification
                {
                    UserCode = userCode,
                    FromUserCode = fromUserCode,
                    Subject = emailTemplate.Subject,
                    Body = emailTemplate.Body,
                    Url = url,
                    ApplyForJobCode = applyForJobCode,
                    PersonalInterviewStageCode = personalInterviewStageCode,
                    CreationDate = DateTime.Now
                });
            }
        }
    }

    /// <summary>
    /// Values for interview stage templates. StageNumber and StageCount are strings, so callers
    /// format the numbers before filling placeholders.
    /// </summary>
    public class InterviewStageFields
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string RecruitmentJobNameEn { get; set; }
        public string RecruitmentJobNameAr { get; set; }
        public string StageName { get; set; }
        public string StageNameAr { get; set; }
        public string StageNumber { get; set; }
        public string StageCount { get; set; }
    }

    /// <summary>
    /// The same stage fields, without the job names.
    /// </summary>
    public class RecruitmentEvaluationFields
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string StageName { get; set; }
        public string StageNameAr { get; set; }
        public string StageNumber { get; set; }
        public string StageCount { get; set; }
    }
}
