/*
 * Turns the foreigner users with the given codes into MailAddress recipients, using the stored
 * email as the address and the name as the display name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace BLL.Recruitment.AppServices
{
    public partial class CandidateInvitationService
    {
        private List<MailAddress> GetToForeignerMailingList(List<int> lstForeignerUser)
        {
            return _unitOfWork.ForeignerUsersRepository.GetEmailForeignerUser(lstForeignerUser).Select(user => new MailAddress(user.Email, user.Name)).ToList();
        }
    }
}
