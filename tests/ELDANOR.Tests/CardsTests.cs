using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ELDANOR.App.Core.Forms.Pages.StudentCard;
using ELDANOR.App.Core.Resources;
using ELDANOR.Device;
using SkiaSharp;
using Xunit;
using ZXing;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The jobs behind a licence on the user's own side: the cards, school information, vouchers,
    /// the password change, the homework update and the picture upload, against the server
    /// stand-in.
    /// </summary>
    public class CardsTests
    {
        [Fact]
        public void The_student_card_shows_the_card_id_as_a_barcode_in_the_schools_format_and_verifies_as_valid()
        {
            var phone = Phones.Opened(Phones.SignedIn(), "Student card", License.StudentCard);

            Assert.True(phone.WaitFor("Anna Holm"), phone.Screen());
            Assert.Contains("Klasse", phone.Screen());
            Assert.Contains("100174", phone.Screen());
            phone.Tap("(tap) Anna Holm");
            // The image is taken from the view model of the StudentCardPage on screen; Single
            // fails the test unless exactly one such page is visible. The stream is awaited by
            // blocking on Result, with a default cancellation token.
            var png = phone.Run(() =>
            {
                var image = (Xamarin.Forms.StreamImageSource)phone.Activity.VisiblePages().OfType<StudentCardPage>().Single().ViewModel.BarcodeImage;
                using var stream = image.Stream(default).Result;
                using var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                return bytes.ToArray();
            });
            using var bitmap = SKBitmap.Decode(png);
            // The copy is converted to Bgra8888 so its byte order matches the BGRA32 layout given
            // to RGBLuminanceSource below; any other colour type would make the reader mix up the
            // channels.
            var pixels = bitmap.Copy(SKColorType.Bgra8888).Bytes;
            var read = new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(pixels, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32));
            // The null-conditional reads make a failed decode appear as (null, null) in the
            // failure message instead of throwing NullReferenceException.
            Assert.Equal((BarcodeFormat.CODABAR, "100174"), (read?.BarcodeFormat, read?.Text));

            phone.Tap("(toolbar) Verify card");
            // The expected date uses the invariant culture with two-digit day, then month, then
            // four-digit year, so the test does not depend on the machine's culture.
            Assert.True(phone.WaitFor("Validated " + DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)), phone.Screen());
        }

        [Fact]
        public void Verifying_a_card_that_is_past_its_expiry_date_tells_that_it_has_expired()
        {
            // The third argument picks another school, where this user's card is past its expiry
            // date.
            var phone = Phones.Opened(Phones.SignedIn("mikkel", "mikkel123", "Vestby Handelsskole"), "Student card", License.StudentCard);

            Assert.True(phone.WaitFor("Mikkel Dahl"), phone.Screen());
            phone.Tap("(toolbar) Verify card");
            Assert.True(phone.WaitFor("The card has expired"), phone.Screen());
        }

        [Fact]
        public void The_employee_card_shows_the_employee_and_the_birthday()
        {
            var phone = Phones.Opened(Phones.SignedIn("lars", "lars123"), "Employee card", License.StudentCard);

            Assert.True(phone.WaitFor("Lars Mikkelsen"), phone.Screen());
            Assert.Contains("12 Mar 1978", phone.Screen());
        }

        [Fact]
        public void School_information_shows_the_schools_history_departments_and_educations_and_vouchers_list_the_users_periods()
        {
            var phone = Phones.Opened(Phones.SignedIn(), "School information", License.SchoolInformation, License.UserInfo);

            Assert.True(phone.WaitFor("grundlagt i 1958"), phone.Screen());
            phone.Tap("(tab) DEPARTMENTS");
            Assert.True(phone.WaitFor("(row) Hovedbygningen"), phone.Screen());
            phone.Tap("(tab) EDUCATIONS");
            Assert.True(phone.WaitFor("(row) STX"), phone.Screen());
            // Three levels: each opens beneath its parent, and closing the top one hides both.
            phone.Tap("(row tap 2) STX");
            Assert.True(phone.WaitFor("Naturvidenskabelig studieretning"), phone.Screen());
            phone.Tap("(row tap 2) Naturvidenskabelig studieretning");
            Assert.True(phone.WaitFor("Bioteknologi A"), phone.Screen());
            phone.Tap("(row tap 2) STX");
            Assert.DoesNotContain("Naturvidenskabelig studieretning", phone.Screen());
            Assert.DoesNotContain("Bioteknologi A", phone.Screen());

            phone.Menu();
            phone.Tap("(row) Vouchers");
            Assert.True(phone.WaitFor("Modul 2"), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("Modul 1", screen);
            // The test expects a date twenty days from today in en-US short date form
            // (month/day/year, no leading zeros).
            Assert.Contains(DateTime.Today.AddDays(20).ToString("d", new System.Globalization.CultureInfo("en-US")), screen);
        }

        [Fact]
        public void A_wrong_old_password_and_one_outside_the_schools_rule_are_refused_and_one_within_it_is_kept_and_signs_in()
        {
            var phone = Phones.Opened(Phones.SignedIn("sofie", "sofie123"), "Change password", License.ResetPassword);

            Assert.True(phone.WaitFor("mindst 8 tegn"), phone.Screen());
            void Change(string old, string password)
            {
                // Old, new and repeated password: three fields with no placeholder.
                var fields = Regex.Matches(phone.Screen(), @"\[(\d+)\] \(field\)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
                // The field numbers are taken from the "[n] (field)" markers in Screen, in the
                // order they appear: old password, new password, repeat.
                phone.Type(fields[0], old);
                phone.Type(fields[1], password);
                phone.Type(fields[2], password);
                phone.Tap("(button) Change password");
            }
            Change("forkert1", "Vinter2025");
            Assert.True(phone.WaitFor("The old password is wrong."), phone.Screen());
            phone.Tap("OK");
            // This password differs from the accepted "Vinter2025" only by having no digits, and
            // it must be refused.
            Change("sofie123", "Vinterfrost");
            Assert.True(phone.WaitFor("The password does not meet the rules."), phone.Screen());
            phone.Tap("OK");
            Change("sofie123", "Vinter2025");
            Assert.True(phone.WaitFor("Your password has been changed."), phone.Screen());
            phone.Tap("OK");
            // After a successful change the app returns to the school chooser, so the test signs
            // in again with the new password.
            Assert.True(phone.WaitFor("== Choose school"), phone.Screen());

            // Signed in with the new password, the question after sign-in comes up.
            phone = Phones.SignedIn("sofie", "Vinter2025");
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
        }

        [Fact]
        public void An_employee_with_the_homework_licence_edits_a_lessons_homework_and_the_list_shows_what_the_school_kept()
        {
            var phone = Phones.Opened(Phones.SignedIn("lars", "lars123"), "Homework", License.TimeTableHomework);

            Assert.True(phone.WaitFor("(toolbar) Add"), phone.Screen());
            phone.Tap("(toolbar) Add");
            Assert.True(phone.WaitFor("14:00"), phone.Screen());
            // Picks the 14:00 lesson from the list; its edit page opens with a single text field.
            phone.Tap("14:00");
            Assert.True(phone.WaitFor("== Edit homework"), phone.Screen());
            phone.Type("(field)", "Læs digtet side 5");
            Assert.True(phone.WaitFor("(toolbar) Save"), phone.Screen());
            phone.Tap("(toolbar) Save");

            // Back on the list, the homework text must come from what was saved, not from the edit
            // page.
            Assert.True(phone.WaitFor("== Homework"), phone.Screen());
            Assert.True(phone.WaitFor("Læs digtet side 5"), phone.Screen());
        }

        [Fact]
        public void A_photo_becomes_the_pending_picture_the_school_keeps_it_on_save_and_it_can_be_deleted()
        {
            // The PNG is written into a new temporary subdirectory, so each run picks its own
            // file.
            var photo = Path.Combine(Directory.CreateTempSubdirectory("photo").FullName, "photo.png");
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAIAAAD8GO2jAAAASklEQVR42mM4JBFNU8QwasGoBTD04c4JTEQdC7AaTbw1DBSaTtCOAbWASNPx2zFqwagFtLVg6Gc0epRF9ChNR2u0UQtGLRi1IBoAPhrc63YnhL4AAAAASUVORK5CYII="));
            var phone = Phones.Opened(Phones.SignedIn(), "My information", License.UserInfo);
            Assert.True(phone.WaitFor("(toolbar) Edit"), phone.Screen());
            phone.Tap("(toolbar) Edit");
            phone.Tap("(button) Change picture");
            // Photo hands the file to the device as the chosen picture and reports whether the
            // device accepted it.
            Assert.True(phone.Photo(photo), phone.Screen());
            Assert.True(phone.WaitFor("Picture awaiting approval"), phone.Screen());
            // "Not saved" marks a picture that is only held locally until Save sends it.
            Assert.Contains("Not saved", phone.Screen());
            phone.Tap("(toolbar) Save");
            Assert.True(phone.WaitFor("Your information has been saved."), phone.Screen());

            // Opened again, the pending picture comes from the school.
            Assert.True(phone.WaitFor("(toolbar) Edit"), phone.Screen());
            phone.Tap("(toolbar) Edit");
            Assert.True(phone.WaitFor("Picture awaiting approval"), phone.Screen());
            // Without "Not saved", the pending picture shown here must have come back from the
            // school rather than from local state.
            Assert.DoesNotContain("Not saved", phone.Screen());
            phone.Tap("(button) Delete picture awaiting approval");
            Assert.True(phone.WaitFor("Do you want to delete it?"), phone.Screen());
            phone.Tap("(button) Delete");

            // After the deletion, leaving and editing again must show only the option to change
            // the picture.
            phone.Back();
            Assert.True(phone.WaitFor("(toolbar) Edit"), phone.Screen());
            phone.Tap("(toolbar) Edit");
            Assert.True(phone.WaitFor("(button) Change picture"), phone.Screen());
            Assert.DoesNotContain("Picture awaiting approval", phone.Screen());
        }
    }
}
