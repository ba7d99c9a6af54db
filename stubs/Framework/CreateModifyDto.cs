// Stand-in for the ERP framework's audit DTO and its fill options (SharedKernel.Global.Dto.CreateModifyDto, SharedKernel.Global.FillOptions).
using System;

namespace SharedKernel.Global
{
    public enum FillOptions
    {
        Insert = 1,
        Update = 2
    }
}

namespace SharedKernel.Global.Dto
{
    public class CreateModifyDto
    {
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public static CreateModifyDto CreateFactory(int actionBy, DateTime actionDate, FillOptions option)
        {
            var dto = new CreateModifyDto();
            if (option == FillOptions.Insert)
            {
                dto.CreatedBy = actionBy;
                dto.CreationDate = actionDate;
            }
            else
            {
                dto.ModifiedBy = actionBy;
                dto.ModificationDate = actionDate;
            }
            return dto;
        }
    }
}
