/*
 * The two enums match by number only from Employee 0 to GuestUser 3; Teacher is 4 in ObjectTypes
 * but 6 in UserTypes.
 */
using ELDANOR.Licenses;

namespace ELDANOR.Common
{
    public enum ObjectTypes
    {
        Employee,
        Student,        
        MultipleUser,
        GuestUser,
        Teacher,
        Room,
        Activity,
        Group,
        User,
        Course,
        Parent

    }
    public enum UserTypes
    {
        Employee,
        Student,        
        MultipleUser,
        GuestUser,
        Observer,
        Parent,
        Teacher
    }
}
