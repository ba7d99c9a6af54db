// Stand-in for the ERP framework's grid search DTO (SharedKernel.Global.Dto.QuickSearchDto).
using DALTATO.ExtensionMethods.Paging;

namespace SharedKernel.Global.Dto
{
    public class QuickSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public PagingRequest PagingRequest { get; set; } = new PagingRequest();
    }
}
