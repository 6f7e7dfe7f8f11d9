/*
 * An IT rule's description and its HTML in two variants, HtmlCode and HtmlCodeDk.
 */
namespace ELDANOR.Data.Models.ItRules
{
    public class ItRulesItem
    {
        public string Description { get; set; }
        public string HtmlCode { get; set; }
        public string HtmlCodeDk { get; set; }
    }
}
