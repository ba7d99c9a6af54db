/*
 * Reads and saves the recruitment terms-and-conditions record and lists the foreign users who
 * approved it. Save decides between edit and add from the record id. When asked, it can also reset
 * the stored approvals before committing.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using Models.Recruitment;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class TermAndConditionService : ITermAndConditionService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public TermAndConditionService(
            IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public TermAndConditionDto GetTermAndCondition()
        {
            var termAndCondition = _unitOfWork.TermAndConditionRepository.GetRecruitmentTermAndCondition();
            if (termAndCondition != null)
            {
                return _mapper.Map<TermAndConditionDto>(termAndCondition);
            }

            // An empty DTO is returned when no record is stored, so callers never receive null.
            return new TermAndConditionDto();
        }

        public int Save(TermAndConditionDto model)
        {
            _unitOfWork.LogData = LogData;
            // The flag is forced so the saved record is always marked as the recruitment one.
            model.IsRecruitment = true;
            TermAndCondition termAndCondition = _mapper.Map<TermAndConditionDto, TermAndCondition>(model);

            // A present TermsAndConditionsId means edit; a null one means add.
            if (model.TermsAndConditionsId != null)
            {
                _unitOfWork.TermAndConditionRepository.Edit(termAndCondition);
            }
            else
            {
                _unitOfWork.TermAndConditionRepository.Add(termAndCondition);
            }

            if (model.SaveWithRedisplayForAllUser == true)
            {
                // The stored approvals are reset only when SaveWithRedisplayForAllUser is true,
                // and this happens before the commit.
                _unitOfWork.TermAndConditionRepository.SetAllApproveTermsAndConditionsToFalse();
            }
            _unitOfWork.Commit();
            // The id, generated by Add for a new record, is read after the commit, written back to
            // the model and returned; the result of Commit itself is not returned.
            model.TermsAndConditionsId = termAndCondition.TermsAndConditionsId;
            return termAndCondition.TermsAndConditionsId;
        }


        public List<ForeignerUserDto> GetApproveTermsAndConditions()
        {
            // Only users whose ApproveTermsAndConditions is true are kept; if none match, the
            // mapped list is empty.
            var foreignerUsers = _unitOfWork.ForeignerUsersRepository.GetAllQueryable().Where(x => x.ApproveTermsAndConditions == true).ToList();
            if (foreignerUsers != null)
            {
                return _mapper.Map<List<ForeignerUserDto>>(foreignerUsers);
            }

            return new List<ForeignerUserDto>();
        }


    }
}
