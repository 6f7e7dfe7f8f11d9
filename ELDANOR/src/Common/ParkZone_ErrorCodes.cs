/*
 * ParkZone error codes with gaps between values; None is 0 and so is the default.
 */
using System.Xml.Serialization;


namespace ELDANOR.Common
{
    public enum ParkZone_ErrorCodes
    {
        None = 0,

        Invalid_PermissionGroup = 20,

        Invalid_EndDate = 50,
        
        UserIDExecedLength = 60,

        Allready_Exists = 70,
       
        NotFound = 80,

        Internal_Error = 1000,
    }
}
