using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.MemberCard;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to School member card.
    /// </summary>
    public interface IMemberCardApi
    {
        /// <summary>
        /// Gets the number for a new card.
        /// </summary>
        Task<NewCard> GetNewStudentCard();
        /// <summary>
        /// Gets a card for a logged in student.
        /// </summary>
        Task<StudentCard> GetStudentCard();
        /// <summary>
        /// Gets a card for the logged in employee.
        /// </summary>
        Task<EmployeeCard> GetEmployeeCard();
    }
}
