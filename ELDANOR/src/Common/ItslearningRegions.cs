/*
 * Lists itslearning hosting regions with display names; the explicit values 0 to 2 keep each
 * region's number fixed even if members are reordered.
 */
using System.ComponentModel;
namespace ELDANOR.Common
{
    /// <summary>
    /// https://developer.itslearning.com/constats/index.html#Regions
    /// </summary>
    public enum ItslearningRegions
    {
        /// <summary>
        /// ProductionUSIT is 0, so an unset value selects it.
        /// </summary>
        [Description("Production USIT")]
        ProductionUSIT = 0,       // https://developer.itslearning.com/constats/index.html#ProductionUSIT

        [Description("Production Amazon US1")]
        ProductionAmazonUS1 = 1,  // https://developer.itslearning.com/constats/index.html#ProductionAmazonUS1

        [Description("Production Amazon EU1")]
        ProductionAmazonEU1 = 2,  // https://developer.itslearning.com/constats/index.html#ProductionAmazonEU1
    }


   
}
