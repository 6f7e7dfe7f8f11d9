namespace ELDANOR.Common
{
    /// <summary>
    /// ELDANOR is 0 and covers all programs, so it is also the default.
    /// </summary>
    public enum Product
    {
        /// <summary>
        /// All programes
        /// </summary>
        ELDANOR,
        ELDANORCloud
    }
}
