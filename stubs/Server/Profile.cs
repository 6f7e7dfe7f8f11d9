// Stand-in for the school's server: the routes of the student and employee cards, school
// information, vouchers and the password change, with the store code and data they read. A card
// is made from the user's info (name, picture, card id, birthday) and its Card data; the password
// change checks the old password and the school's rule and keeps the new one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ELDANOR;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models.MemberCard;
using ELDANOR.Data.Models.Password;
using ELDANOR.Data.Models.SchoolInformation;
using ELDANOR.Data.Models.Vouchers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.Http;

namespace Server
{
    public static class ProfileRoutes
    {
        public static void MapProfile(this RouteGroupBuilder secured, Store store)
        {
            secured.MapGet("/MemberCard/GetNewStudentCard", (HttpContext http) => Json(store.NewStudentCard(UserOf(http), PictureUrl(http))));
            secured.MapGet("/MemberCard/GetStudentCard", (HttpContext http) => Json(store.Card(new StudentCard(), UserOf(http), PictureUrl(http))));
            secured.MapGet("/MemberCard/GetEmployeeCard", (HttpContext http) => Json(store.Card(new EmployeeCard(), UserOf(http), PictureUrl(http))));

            secured.MapGet("/SchoolInformation/GetSchoolInformation", (HttpContext http) =>
            {
                var information = SchoolOf(http).SchoolInformation;
                return information == null ? Error(ELDANORExceptionCode.NotFound) : Json(information);
            });
            secured.MapGet("/Vouchers/GetVouchers", (HttpContext http) => Json(store.Vouchers(UserOf(http))));

            secured.MapGet("/Password/GetChangePasswordSettings", (HttpContext http) => Json(new Settings { ResetPasswordPolicyDescription = SchoolOf(http).PasswordRule?.Description ?? "" }));
            // The username comes base64url in the query, the passwords in the body's JSON.
            secured.MapPost("/Password/ChangePassword", async (string username, HttpContext http) =>
            {
                var passwords = await ReadEncoded<Dictionary<string, string>>(http.Request);
                string Password(string name) => passwords?.GetValueOrDefault(name) ?? "";
                return Reply(store.ChangePassword(SchoolOf(http), UserOf(http), Base64UrlEncoder.Decode(username ?? ""), Password("oldPassword"), Password("newPassword"), Password("repeatNewPassword")));
            });
        }
    }

    public partial class SchoolData
    {
        public SchoolInformation SchoolInformation { get; set; }
        public PasswordRuleData PasswordRule { get; set; }
    }

    public partial class UserData
    {
        public CardData Card { get; set; }
        public List<VoucherData> Vouchers { get; set; } = new List<VoucherData>();
    }

    /// <summary>
    /// The policy text the app shows, and the rule the server checks: at least MinLength
    /// characters, among them a digit.
    /// </summary>
    public class PasswordRuleData
    {
        public string Description { get; set; }
        public int MinLength { get; set; }
    }

    /// <summary>
    /// A card expires ExpiryDayOffset days from today (none: it does not expire); Fields are the
    /// rows under the name.
    /// </summary>
    public class CardData
    {
        public int? ExpiryDayOffset { get; set; }
        public CardSection[] Fields { get; set; }
    }

    /// <summary>
    /// A voucher, valid from StartDayOffset to EndDayOffset days from today.
    /// </summary>
    public class VoucherData
    {
        public string EducationType { get; set; }
        public string Education { get; set; }
        public string Module { get; set; }
        public int ModuleNumber { get; set; }
        public int VoucherNumber { get; set; }
        public int StartDayOffset { get; set; }
        public int EndDayOffset { get; set; }
    }

    public partial class Store
    {
        public NewCard NewStudentCard(UserData user, string pictureUrl)
        {
            var card = Card(new StudentCard(), user, pictureUrl);
            return new NewCard
            {
                FullName = card.FullName,
                PictureUrl = card.PictureUrl,
                CardId = card.CardId,
                ShowCardIdLabel = true,
                ExpirationDate = card.ExpirationDate == default(DateTime) ? (DateTime?)null : card.ExpirationDate,
                Fields = user.Card?.Fields
            };
        }

        /// <summary>
        /// The card of the user's info; a student card also has its id, its expiry and the time the
        /// server confirmed it (now).
        /// </summary>
        public T Card<T>(T card, UserData user, string pictureUrl) where T : BaseCard
        {
            var info = UserInfo(user, pictureUrl);
            card.Username = user.Username;
            card.FullName = info.FirstName + " " + info.LastName;
            card.PictureUrl = info.PictureUrl;
            if (DateTime.TryParseExact(info.BirthDay, "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthDate))
                card.BirthDate = birthDate;
            if (card is StudentCard student)
            {
                student.CardId = info.CardId;
                student.LastConfirmed = DateTime.Now;
                if (user.Card?.ExpiryDayOffset is int days)
                    student.ExpirationDate = DateTime.Today.AddDays(days);
            }
            return card;
        }

        public VoucherItem[] Vouchers(UserData user)
        {
            var today = DateTime.Today;
            return user.Vouchers.Select(v => new VoucherItem
            {
                EducationType = v.EducationType,
                Education = v.Education,
                Module = v.Module,
                ModuleNumber = v.ModuleNumber,
                VoucherNumber = v.VoucherNumber,
                StartDate = today.AddDays(v.StartDayOffset),
                VoucherStartDate = today.AddDays(v.StartDayOffset),
                VoucherEndDate = today.AddDays(v.EndDayOffset),
                Future = v.StartDayOffset > 0
            }).ToArray();
        }

        /// <summary>
        /// Changes the signed-in user's own password: the old one must be right, the two new ones
        /// equal and within the school's rule.
        /// </summary>
        public ELDANORExceptionCode ChangePassword(SchoolData school, UserData user, string username, string oldPassword, string newPassword, string repeatNewPassword)
        {
            if (!string.Equals(username, user.Username, StringComparison.OrdinalIgnoreCase))
                return ELDANORExceptionCode.AccessDenied;
            lock (gate)
            {
                if (oldPassword != user.Password)
                    return ELDANORExceptionCode.WrongOldPassword;
                if (newPassword != repeatNewPassword)
                    return ELDANORExceptionCode.PasswordsDoNotMatch;
                if (newPassword.Length < (school.PasswordRule?.MinLength ?? 1) || !newPassword.Any(char.IsDigit))
                    return ELDANORExceptionCode.PasswordDoesNotMeetRules;
                user.Password = newPassword;
                return ELDANORExceptionCode.Success;
            }
        }
    }
}
