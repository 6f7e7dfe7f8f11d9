
/*
 * Mutable sub-account record in public fields: integer ids start at 0, strings start empty, and
 * AddStaffAsRequireParentCriterias starts true. It holds parent and own ids, connection values and
 * SQL select/where fragments.
 */
namespace ELDANOR.Data.Models.Canvas
{
    public class SubAccount
    {
        public int ID = 0;
        public int SettingsID = 0;
        public int OrganizationSettings_ID = 0;
        public int RootAccountID = 0;
        public int InstallationID = 0;
        public int ParentSettings_ID = 0;
        public int ParentCanvas_ID = 0;
        public int ParentAutoNumber = 0;
        public int Canvas_ID = 0;
        public int AutoNumber = 0;
        /// <summary>
        /// MemberwiseClone copies every field, and all fields are ints, bools or immutable strings,
        /// so editing the copy never changes the original.
        /// </summary>
        public SubAccount ShallowCopy()
        { return (SubAccount)this.MemberwiseClone(); }
        public string AddStaffAs = "";
        public bool AddStaffAsRequireParentCriterias = true;
        public string URL = "";
        public string Domain = "";
        public string AccessToken = "";
        public string AddonSelectStr = "";
        public string AddonWhereStr = "";
        public string DisplayName = "";
        public string DBField = "";
        public string SQLCriteria = "";
    }
}
