/*
 * Holds three version strings, for the data layer, the application and the database, plus license
 * text, as plain settable properties.
 */
namespace ELDANOR.Data.Models
{
    public class AboutItem
    {
        public string EldanorDataVersion { get; set; }
        public string EldanorVersion { get; set; }
        public string DatabaseVersion { get; set; }

        public string Licenses { get; set; }

    }
}
