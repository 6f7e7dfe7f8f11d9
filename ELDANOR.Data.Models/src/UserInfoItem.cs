/*
 * Profile record for one user. It holds picture URLs in several sizes and approval states, work
 * and private contact details, name and address, and start, end and birth dates. It also keeps SMS
 * and picture privacy choices, record type, login ids and school community home data. Several
 * dates are kept both as DateTime and as string.
 */
using System;

namespace ELDANOR.Data.Models
{
    public class UserInfoItem
    {
        /// <summary>
        /// Most strings start empty. The phone and mail fields, OtherInfo and
        /// InternshipCategoryCode have no initializer and start null, so they must be null-checked.
        /// </summary>
        public string PictureUrl { get; set; } = "";
        public string PendingPictureUrl { get; set; } = "";
        public string ApprovedPictureUrl { get; set; } = "";
        public string PictureUrlSmall { get; set; } = "";
        public string PictureUrlMedium { get; set; } = "";
        public string PictureUrlLarge { get; set; } = "";
        public string WorkPhoneNumber { get; set; }
        public string WorkMobilePhone { get; set; }
        public string WorkMail { get; set; }
        public string MobilePhone { get; set; }
        public string PhoneNumber { get; set; }
        public string PrivateMobilePhone { get; set; }
        public string PrivateMail { get; set; }
        public string OtherInfo { get; set; }
        public string Username { get; set; } = "";
        public string Domain { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string Address { get; set; } = "";
        public string Place { get; set; } = "";
        public string ZipCode { get; set; } = "";
        public string City { get; set; } = "";
        /// <summary>
        /// Each DateTime pairs with a string field next to it, and nothing keeps them in step, so a
        /// caller that changes one must also change the other.
        /// </summary>
        public DateTime StartDateTime { get; set; } = DateTime.MinValue;
        public string StartDate { get; set; } = "";
        public DateTime EndDateTime { get; set; } = DateTime.MinValue;
        public string EndDate { get; set; } = "";
        public string BirthDay { get; set; } = "";
        public bool NeverReceiveSms { get; set; }
        /// <summary>
        /// An int starting at 0; its meaning is not defined in this class.
        /// </summary>
        public int PicturePrivacySetting { get; set; }
        /// <summary>
        /// RecordType starts at 3, not 0.
        /// </summary>
        public int RecordType { get; set; } = 3;
        public string UniLogin { get; set; } = "";
        public string EmployeeDegree { get; set; } = "";
        public string DepartmentName { get; set; } = "";
        public int LanguageId { get; set; }
        public string CardId { get; set; } = "";
        public string InternshipCategoryCode { get; set; }
        public string SchoolCommunityHomeStartDate { get; set; } = "";
        public string SchoolCommunityHomeEndDate { get; set; } = "";
        /// <summary>
        /// These have no initializer, so they start at default(DateTime), the same value as the
        /// DateTime.MinValue set explicitly above.
        /// </summary>
        public DateTime SchoolCommunityHomeStartDateTime { get; set; }
        public DateTime SchoolCommunityHomeEndDateTime { get; set; }
        public string SchoolCommunityHomeRoomNumber { get; set; } = "";
        public DateTime VerifiedDate { get; set; }
    }
}
