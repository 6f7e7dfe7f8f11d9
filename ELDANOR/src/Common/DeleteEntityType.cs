/*
 * Kinds of record a delete can target, numbered from 1.
 */
namespace ELDANOR.Common
{
    public enum DeleteEntityType 
    {
        AbsenceNotes = 1,
        StudentDocuments = 2,
    }
}
