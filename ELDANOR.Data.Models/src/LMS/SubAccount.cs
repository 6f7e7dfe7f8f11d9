/*
 * Mutable sub-account record in public fields: integer ids start at 0 and every string starts
 * empty. It holds external, internal and parent ids, display names, database field and SQL
 * fragments, plus a credential group kept in its own region.
 */
using ELDANOR.Data.Models.Canvas;

namespace ELDANOR.Data.Models.LMS
{
    public class SubAccount
    {
        public int SettingsID = 0;
        public int OrganizationSettings_ID = 0;
        public int ParentSettings_ID = 0;
        public int InstallationID = 0;
        public int ID = 0;
        public int ParentAutoNumber = 0;
        public int AutoNumber = 0;
        /// <summary>
        /// Inside this namespace, SubAccount resolves to this class, not the one imported from
        /// Canvas. Since every field is an int or an immutable string, the memberwise clone shares
        /// nothing mutable with the original.
        /// </summary>
        public SubAccount ShallowCopy()
        { return (SubAccount)this.MemberwiseClone(); }
        public string Description = "";
        public string DBField = "";
        public string DBFieldDisplayName = "";
        public string SQLCriteria = "";
        public string ParentExternal_ID = "";
        public string External_ID = "";
        public string External_DisplayName = "";
        public string Internal_ID = "";
        public string AddonSelectStr = "";
        public string AddonWhereStr = "";
        #region Old  LMSSchoolAdmin
        public string Source_Organization = "";
        public string Username = "";
        public string Password = "";
        #endregion
    }
}
