/*
 * Flags for which user info fields may be edited, length limits for national and international SMS
 * numbers, whether international numbers are allowed, and whether selfies are on.
 */
namespace ELDANOR.Data.Models
{
    public class UserInfoSettings
    {
        public bool WorkPhoneAllowEdit { get; set; }
        public bool WorkMobilePhoneAllowEdit { get; set; }
        /// <summary>
        /// WorkMailAllowEdit is the one edit flag that starts true; every other flag in this class
        /// starts false.
        /// </summary>
        public bool WorkMailAllowEdit { get; set; } = true;
        public bool PhoneNumberAllowEdit { get; set; }
        public bool PrivateMobilePhoneAllowEdit { get; set; }
        public bool PrivateMailAllowEdit { get; set; }

        public bool PicturePrivacySettingAllowEdit { get; set; }
        public bool NeverReceiveSmsAllowEdit { get; set; }
        public bool SmsAllowInternationalNumber { get; set; }
        /// <summary>
        /// All four length limits start at 0, and nothing here checks that a minimum is at most its
        /// maximum.
        /// </summary>
        public int SmsMinInternationalNumberLength { get; set; }
        public int SmsMaxInternationalNumberLength { get; set; }
        public int SmsMinNationalNumberLength { get; set; }
        public int SmsMaxNationalNumberLength { get; set; }
        public bool SelfieEnabled { get; set; }
    }
}
