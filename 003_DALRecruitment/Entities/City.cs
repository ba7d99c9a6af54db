/*
 * Lookup of cities with English and Arabic names. CountryCode is nullable, so a city may have no
 * country.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class City
    {
        [Key]
        public int CityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? CountryCode { get; set; }
    }
}
