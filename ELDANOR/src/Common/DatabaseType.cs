/*
 * Supported database engines, numbered 1 to 3 with no zero member.
 */
namespace ELDANOR.Common
{
    public enum DatabaseType
    {
        MSSQL = 1,
        MySQL = 2,
        Oracle = 3,
    }
}
