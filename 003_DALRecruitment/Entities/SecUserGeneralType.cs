
/*
 * Pairs a security user code with a byte general type code.
 */
namespace DAL.Recruitment.Entities
{
    public class SecUserGeneralType
    {
        public int SecurityUserCode { get; set; }
        public byte GeneralTypeCode { get; set; }
    }
}
