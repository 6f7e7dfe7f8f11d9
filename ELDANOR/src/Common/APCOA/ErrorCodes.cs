using System.Xml.Serialization;

namespace ELDANOR.Common.APCOA
{
    /// <summary>
    /// The values are explicit and not contiguous: 104 is skipped, and 107 is labelled as a licence
    /// error in Danish.
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// Ukendt
        /// </summary>
        Unknown = 1,

        /// <summary>
        /// Mangler data
        /// </summary>
        Missing_data = 100,

        /// <summary>
        /// User allready exists
        /// </summary>
        User_allready_exists = 101,

        /// <summary>
        /// User With email allready exists
        /// </summary>
        User_With_email_allready_exists = 102,

        /// <summary>
        /// gyldig til/fra er ikke valid
        /// </summary>
        Invalid_ValidFrom_ValidTo = 103,

        /// <summary>
        /// Gruppenavn findes ikke eller er ikke valid
        /// </summary>
        Groupname_Not_valid = 105,

        /// <summary>
        /// Gruppe id findes ikke eller er ikke valid
        /// </summary>
        GroupId_Not_valid = 106,

        /// <summary>
        /// Licensfejl
        /// </summary>
        Invalid_number_of_plates = 107,



    }
}
