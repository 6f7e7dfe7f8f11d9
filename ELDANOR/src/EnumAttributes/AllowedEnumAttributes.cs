/*
 * Defines attributes that attach arrays of allowed enum values (programs, license types, user
 * types, admin systems, object types) to code elements. Each one stores its constructor array in a
 * property that reflection can read. The first three take params lists so values can be written
 * inline; the last two need an explicit array.
 */
using System;
using ELDANOR.Common;
using ELDANOR.Licenses;

namespace ELDANOR.EnumAttributes
{

    [AttributeUsage(AttributeTargets.All)]
    public class AllowedELDANORProgramsAttribute : Attribute
    {

        public ELDANORPrograms[] EldanorProgram { get; private set; }

        /// <summary>
        /// When called with no arguments, the params array is empty, not null.
        /// </summary>
        public AllowedELDANORProgramsAttribute(params ELDANORPrograms[] eldanorProgram)
        {
            EldanorProgram = eldanorProgram;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class AllowedLicenseTypeAttribute : Attribute
    {

        public LicenseTypes[] LicenseType { get; private set; }

        public AllowedLicenseTypeAttribute(params LicenseTypes[] licenseType)
        {
            LicenseType = licenseType;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class AllowedUserTypesAttribute : Attribute
    {

        public UserTypes[] UserTypes { get; private set; }

        public AllowedUserTypesAttribute(params UserTypes[] UserTypes)
        {
            this.UserTypes = UserTypes;
        }
    }

    /// <summary>
    /// Without AttributeUsage it gets the default usage: any target, once per element.
    /// </summary>
    public class AllowedAdminSystemsAttribute : Attribute
    {

        public AdminSystems[] AdminSystem { get; private set; }

        public AllowedAdminSystemsAttribute(AdminSystems[] AdminSystem)
        {
            this.AdminSystem = AdminSystem;
        }
    }

    public class AllowedObjectTypesAttribute : Attribute
    {

        /// <summary>
        /// Holds ObjectTypes values even though it is named AdminSystem.
        /// </summary>
        public ObjectTypes[] AdminSystem { get; private set; }

        public AllowedObjectTypesAttribute(ObjectTypes[] AdminSystem)
        {
            this.AdminSystem = AdminSystem;
        }
    }
}
