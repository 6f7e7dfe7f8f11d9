/*
 * Input for changing a user's contact fields. NeverReceiveSms and PicturePrivacySetting are
 * nullable, so null can mean no value was given, which a plain bool or int cannot express; unset
 * strings are null.
 */
namespace ELDANOR.Data.Models.Userinfo
{
    public class UpdateUserInfoCommand
    {
        public string PrivateMail { get; set; }
        public string WorkMail { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string PrivateMobilePhone { get; set; }
        public string WorkMobilePhone { get; set; }
        public string OtherInfo { get; set; }
        public bool? NeverReceiveSms { get; set; }
        public int? PicturePrivacySetting { get; set; }
    }
}
