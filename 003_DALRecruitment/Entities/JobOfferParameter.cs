/*
 * Defines an offer field, grouped by JobOfferParameterGroupCode, with a ParameterType code, an
 * OrderNo for sorting and an active flag. The creation and modification stamps are nullable, so
 * rows may lack them.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobOfferParameter
    {
        [Key]
        public int JobOfferParameterCode { get; set; }
        public int JobOfferParameterGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ParameterType { get; set; }
        public int OrderNo { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
