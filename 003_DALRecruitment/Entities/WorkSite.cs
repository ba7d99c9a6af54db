/*
 * A work site with English and Arabic names and optional country and city codes, each backed by a
 * navigation entity. Audit data comes through IAudit.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    public class WorkSite : IAudit
    {
        [Key]
        public int WorkSiteCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? CountryCode { get; set; }
        public int? CityCode { get; set; }
        public Audit Audit { get; set; }
        public Country CountryNavigation { get; set; }
        public City CityNavigation { get; set; }
    }
}
