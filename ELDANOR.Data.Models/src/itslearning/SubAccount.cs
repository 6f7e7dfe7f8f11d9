
/*
 * Mutable sub-account record in public fields. Integer ids start at 0, and the string ids, display
 * name, credential pair, database field and SQL fragments start empty.
 */
namespace ELDANOR.Data.Models.itslearning
{
    public class SubAccount
    {
        public int ID = 0;
        public int SettingsID = 0;
        public int OrganizationSettings_ID = 0;
        public int InstallationID = 0;
        public int ParentSettings_ID = 0;
        public int ParentAutoNumber = 0;
        public int AutoNumber = 0;
        /// <summary>
        /// Returns this namespace's SubAccount. All fields are ints or immutable strings, so the
        /// memberwise clone can be changed without touching the original.
        /// </summary>
        public SubAccount ShallowCopy()
        { return (SubAccount)this.MemberwiseClone(); }
        #region Old  LMSSchoolAdmin
        public string Source_Organization = "";
        public string AdmUser = "";
        public string AdmPassword = "";
        #endregion
        public string Parentitslearning_ID = "";
        public string AddonSelectStr = "";
        public string AddonWhereStr = "";
        public string DisplayName = "";
        public string DBField = "";
        public string SQLCriteria = "";
        public string itslearning_ID = "";

    }
}
