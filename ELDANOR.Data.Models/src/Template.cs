using System.Linq;

namespace ELDANOR.Data.Models
{
    /// <summary>
    /// Maps an access group to a stored template; TemplateNumber selects the template record.
    /// </summary>
    [System.Serializable]
    public class Template
    {
        /// <summary>
        /// Use to identify which tempalte in DB thee should come from.
        /// </summary>
        public int TemplateNumber { get; set; }
        public string AccessGroup { get; set; }
        public bool PrimaryTemplate { get; set; }
    }
}
