/*
 * Defines an evaluation parameter with English and Arabic names, a ParameterTypeCode, an optional
 * MaxValueDegree and an active flag. The creation and modification stamps are all nullable, so
 * rows may lack them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class EvaluationParameter
    {
        [Key]
        public int EvaluationParameterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ParameterTypeCode { get; set; }
        public int? MaxValueDegree { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        /// <summary>
        /// Starts as an empty HashSet, so a new parameter has a choices collection to add to rather
        /// than null. Each choice carries this parameter's code.
        /// </summary>
        public ICollection<EvaluationParameterChoice> EvaluationParameterChoices { get; set; } = new HashSet<EvaluationParameterChoice>();
    }
}
