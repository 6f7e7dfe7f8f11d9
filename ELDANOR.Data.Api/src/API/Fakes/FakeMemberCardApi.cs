using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.MemberCard;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Every method returns the same demo person and picture URL, each call building a new object.
    /// </summary>
    public class FakeMemberCardApi : IMemberCardApi
    {
        public Task<NewCard> GetNewStudentCard()
        {
            return Task.FromResult(new NewCard()
                {
                    FullName = "Anna Holm",
                    ExpirationDate = new System.DateTime(2020, 12, 20),
                    PictureUrl =
                        "https://portal.school.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&returndefault=False",
                    ShowCardIdLabel = false
                }
            );
        }

        public Task<StudentCard> GetStudentCard()
        {
            // LastConfirmed takes DateTime.Now, so it differs on every call and is in local time.
            // The expiration date is fixed and does not move with the clock.
            return Task.FromResult(new StudentCard
                {
                    FullName = "Anna Holm",
                    Username = "demo",
                    BirthDate = new System.DateTime(2001, 1, 1),
                    ExpirationDate = new System.DateTime(2020, 12, 20),
                    LastConfirmed = System.DateTime.Now,
                    PictureUrl =
                        "https://portal.school.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&returndefault=False",
                    ShowCardIdLabel = false
                });
        }

        public Task<EmployeeCard> GetEmployeeCard()
        {
            // Unlike the student cards, no expiration date is set here, so it keeps the property's
            // default.
            return Task.FromResult(new EmployeeCard
                {
                    FullName = "Anna Holm",
                    Username = "demo",
                    BirthDate = new System.DateTime(2001, 1, 1),
                    PictureUrl =
                        "https://portal.school.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&returndefault=False",
                }
            );
        }
    }
}
