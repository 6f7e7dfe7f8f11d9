/*
 * Member card shapes. NewCard is a generic card built from header/value sections. BaseCard holds
 * the username, picture, name and birth data shared by StudentCard and EmployeeCard, and
 * EmployeeCard adds nothing to it.
 */
using System;

namespace ELDANOR.Data.Models.MemberCard
{
    public class NewCard
    {
        public string FullName { get; set; }
        public string PictureUrl { get; set; }
        public string CardId { get; set; }
        public bool ShowCardIdLabel { get; set; }
        /// <summary>
        /// Nullable here, whereas StudentCard.ExpirationDate is a plain DateTime that reads as
        /// MinValue when unset.
        /// </summary>
        public Nullable<DateTime> ExpirationDate { get; set; }
        public CardSection[] Fields { get; set; }
    }

    public class CardSection
    {
        public string Header { get; set; }
        public string Value { get; set; }
    }

    public abstract class BaseCard
    {
        public string Username { get; set; }
        public string PictureUrl { get; set; }
        public string FullName { get; set; }
        [Obsolete("Use 'BirthDate' instead!")]
        public string Birthday { get; set; }
        public Nullable<DateTime> BirthDate { get; set; }
    }

    public class StudentCard : BaseCard
    {
        public DateTime LastConfirmed { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime SchoolCommunityHomeStartDateTime { get; set; }
        public DateTime SchoolCommunityHomeEndDateTime { get; set; }
        public string CardId { get; set; }
        /// <summary>
        /// Defaults to true for student cards, while NewCard.ShowCardIdLabel defaults to false.
        /// </summary>
        public bool ShowCardIdLabel { get; set; } = true;
    }

    public class EmployeeCard : BaseCard
    {

    }
}
