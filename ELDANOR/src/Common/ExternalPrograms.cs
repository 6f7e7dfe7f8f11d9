/*
 * External programs by position, from Excel as 0 through itsLearning as 7.
 */
namespace ELDANOR.Common
{
    public enum ExternalPrograms
    {
        Excel,
        iMacros,

        Exchange,

        Office365,
        
        GoogleApps,

        Fronter,

        Lectio,

        itsLearning
    }
}
