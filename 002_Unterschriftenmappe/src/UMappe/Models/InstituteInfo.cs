/*
 * Holds an institute's name, location and BIC as settable strings, without validation.
 */
namespace UMappe.Models
{
    public class InstituteInfo
    {
        public string Name { get; set; }
        public string Location { get; set; }
        public string BIC { get; set; }
    }
}
