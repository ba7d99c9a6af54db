/*
 * Employee record keyed by EmployeeCode, with an email address and a DivisionCode held as a
 * string.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class Employee
    {
        [Key]
        public int EmployeeCode { get; set; }
        public string EMail { get; set; }
        public string DivisionCode { get; set; }
    }
}
