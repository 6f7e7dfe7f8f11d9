using System.Linq;

namespace ELDANOR.Data.Models
{
    /// <summary>
    /// STIL group template; TemplateNumber selects the stored template and UNICAccountSettings_ID
    /// links the account settings.
    /// </summary>
    [System.Serializable]
    public class STILTemplate
    {
        /// <summary>
        /// Use to identify which tempalte in DB thee should come from.
        /// </summary>
        public int TemplateNumber { get; set; }
        public string InstitutionNumber { get; set; }
        public int UNICAccountSettings_ID { get; set; }
        /// <summary>
        /// Defaults to empty, while InstitutionNumber has no default and may be null.
        /// </summary>
        public string Description { get; set; } = "";
    }
}
