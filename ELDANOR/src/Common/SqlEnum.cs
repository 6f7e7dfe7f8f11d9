namespace ELDANOR.Common
{
    /// <summary>
    /// Numbered from 1, so zero matches no settings group.
    /// </summary>
    public enum SQLGroupType
    {
        Site_Settings = 1,
        Template_Settings = 2
    }

    /// <summary>
    /// These are SQL Server error numbers, matched against SqlException.Number. Both 2601 (a unique
    /// index) and 2627 (a unique constraint) mean a duplicate key.
    /// </summary>
    public enum SQLExceptionNumbers
    {
        /// <summary>
        /// Cannot insert duplicate key row in object 'dbo.pli_SettingsTemplates' with unique index 'IX_pli_SettingsTemplates'.
        /// </summary>
        DuplicateKey = 2601,
        //KeyName exist!!
        DuplicateKeyConstraint = 2627,


        /// <summary>
        /// The '' hint is specified more than once. Remove all but one occurrence.
        /// </summary>
        SpecifiedMoreThanOnce = 264,

        /// <summary>        
        /// Cannot create index on view ''. The column is not unique.
        /// </summary>
        ColumnIsNotUnique = 2705,

        /// <summary>
        /// Cannot create index on view 'eldanor.dbo.vw_Print_UserRoleAccess' because it already has a clustered index.
        /// </summary>
        IndexExists = 1913,

        /// <summary>
        /// Msg 1781, Level 16, State 1, Line 1
        //Column already has a DEFAULT bound to it.
        /// </summary>
        AllreadyHasDefault = 1781,

        /// <summary>
        /// 2714 is SQL Server's error for an object name that already exists, not only for foreign
        /// keys.
        /// </summary>
        ForeignKeyConstraintExists = 2714,

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/aa258259(v=sql.80).aspx
        /// NUMBER	: 547
        /// SEVERITY: 16
        /// STATE	: 0
        /// Message Text	: INSERT statement conflicted with COLUMN FOREIGN KEY constraint 'constraint name'. The conflict occurred in database 'database name', table 'table name', column 'column name'.
        /// </summary>
        ForeignKeyConstraintViolation = 547,
    }
}
