namespace ELDANOR.Common
{
    /// <summary>
    /// Fullname is 1, so zero matches no sort order and the rest run from 2 to 4.
    /// </summary>
    public enum SortOrder
    {
        /// <summary>
        /// Sorts by firstname lastname
        /// </summary>
        Fullname = 1,
        /// <summary>
        /// Sorts by surname
        /// </summary>
        SurName,
        /// <summary>
        /// Sorts by username
        /// </summary>
        UserName,
        /// <summary>
        /// Sorts by idfromadminsystem
        /// </summary>
        IdFromAdminSystem
    }
}
