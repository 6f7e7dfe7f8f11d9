/*
 * Data shapes for a response listing numeric ids and a Usage with a currency, total cost and
 * per-country counts.
 */
namespace ELDANOR.Data.Models.Sms.gatewayapi
{
    public class SMSs
    {
        public long[] ids { get; set; }
        public Usage usage { get; set; }
    }

    public class Usage
    {
        public Countries countries { get; set; }
        public string currency { get; set; }
        public float total_cost { get; set; }
    }

    public class Countries
    {
        /// <summary>
        /// Only a DK count is held; no other country has a property here.
        /// </summary>
        public int DK { get; set; }
    }
}
