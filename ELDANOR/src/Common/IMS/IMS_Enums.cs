using System.ComponentModel;

namespace ELDANOR.Common.IMS
{
    #region IMS  CLR library


    /// <summary>
    /// Define all the organization types that are supported for this 
    /// application. The organizations are hierarchal.
    /// </summary>
    public enum Organizations
    {
        /// <summary>
        /// The numbers rise with the size of the organisation, from department at 0 to national at
        /// 5, so comparing values orders the hierarchy.
        /// </summary>
        [Description("Department")]
        department = 0,
        [Description("School")]
        school = 1,
        [Description("District")]
        district = 2,
        [Description("Local")]
        local = 3,
        [Description("State")]
        state = 4,
        [Description("National")]
        national = 5
    }

    /// <summary>
    /// This enumeration specifies the type of metadata that is being imported.
    /// This is used to determine how to parse the IMS metadata XML file
    /// appropriately. We currently only support Office365.
    /// </summary>
    public enum MetadataTypes
    {
        [Description("Office 365")]
        Office365
    }


    /// <summary>
    /// This enum has the same numbers as Organizations, without national, so casting between the
    /// two keeps the meaning for values 0 to 4.
    /// </summary>
    public enum DepartmentTypes
    {
        [Description("Department")]
        department = 0,
        [Description("School")]
        school = 1,
        [Description("District")]
        district = 2,
        [Description("Local")]
        local = 3,
        [Description("State")]
        state = 4
    }

    #endregion

}
