using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Common.Absence;
using ELDANOR.Data.Models.Absence;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Absence
{
    /// <summary>
    /// One student of the lesson being registered: the status colour, the photo, and the
    /// reason, notes and text messages behind the small icons. Status and minutes late are read
    /// from and written to the wrapped AbsenceItem, which is what the parent sends.
    /// </summary>
    public class AbsenceRegistrationWrap : ViewModel
    {
        private readonly AbsenceSettings settings;
        private readonly AbsenceTimetableViewModel parent;

        private ImageSource pictureSource;
        private bool pictureFetched;
        private bool enabled = true;

        public AbsenceRegistrationWrap(AbsenceItem item, AbsenceSettings settings, AbsenceTimetableViewModel parent, ImageSource defaultImage)
        {
            AbsenceItem = item;
            this.settings = settings;
            this.parent = parent;
            pictureSource = defaultImage;
        }

        public AbsenceItem AbsenceItem { get; }

        public string FirstName => AbsenceItem.FirstName;

        public string LastName => AbsenceItem.LastName;

        public string FullName => $"{AbsenceItem.FirstName} {AbsenceItem.LastName}";

        /// <summary>
        /// The AbsenceCodes number; -1 means nothing is registered yet.
        /// </summary>
        public int Status
        {
            get => AbsenceItem.Status;
            set
            {
                if (AbsenceItem.Status == value) return;

                AbsenceItem.Status = value;
                OnPropertyChanged(nameof(AbsenceColorCode));
                OnPropertyChanged(nameof(IsTooLateStatus));
                OnPropertyChanged(nameof(HasExtraInfo));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Minutes late, as the text the server keeps.
        /// </summary>
        public string TooLate
        {
            get => AbsenceItem.TooLate;
            set
            {
                if (string.Equals(AbsenceItem.TooLate, value, StringComparison.Ordinal)) return;

                AbsenceItem.TooLate = value;
                OnPropertyChanged(nameof(TooLateText));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Off while the parent sends a change for this row, so it cannot be tapped twice.
        /// </summary>
        public bool Enabled
        {
            get => enabled;
            set => SetProperty(ref enabled, value);
        }

        public ImageSource PictureSource
        {
            get => pictureSource;
            private set => SetProperty(ref pictureSource, value);
        }

        /// <summary>
        /// The colour the settings give the status; transparent while nothing is registered.
        /// </summary>
        public Color AbsenceColorCode
        {
            get
            {
                switch (Status)
                {
                    case (int)AbsenceCodes.Attended:
                        return Color.FromHex(settings.AbsenceColorPresent);
                    case (int)AbsenceCodes.TooLate:
                        return Color.FromHex(settings.AbsenceColorLate);
                    case (int)AbsenceCodes.ApprovedAbsence:
                        return Color.FromHex(settings.AbsenceColorLegal);
                    case (int)AbsenceCodes.IllegalAbsence:
                        return Color.FromHex(settings.AbsenceColorIllegal);
                    default:
                        return Color.Transparent;
                }
            }
        }

        public bool IsTooLateStatus => Status == (int)AbsenceCodes.TooLate;

        public string TooLateText => $"{TooLate} min.";

        /// <summary>
        /// The student's own reason for the absence.
        /// </summary>
        public string AbsenceReason => AbsenceItem.AbsenceReason;

        /// <summary>
        /// The teachers' notes, one per line.
        /// </summary>
        public string AbsenceNotes => JoinNotes(TeacherNotes);

        /// <summary>
        /// The text messages the student sent about the absence, one per line.
        /// </summary>
        public string AbsenceMessages => string.Join(Environment.NewLine,
                                                     (AbsenceItem.TextMessages ?? new List<AbsenceSms>())
                                                     .Select(m => m.SmsMessage)
                                                     .Where(m => !m.IsNullOrEmpty()));

        /// <summary>
        /// The icon row shows when there is anything to tap: a reason, notes, messages or minutes
        /// late.
        /// </summary>
        public bool HasExtraInfo => !AbsenceReason.IsNullOrEmpty()
                                    || !AbsenceNotes.IsNullOrEmpty()
                                    || !AbsenceMessages.IsNullOrEmpty()
                                    || IsTooLateStatus;

        private IEnumerable<AbsenceNote> Notes => AbsenceItem.Notes ?? new List<AbsenceNote>();

        private IEnumerable<AbsenceNote> TeacherNotes => Notes.Where(n => n.NoteType == (int)NoteType.Teacher);

        /// <summary>
        /// Notes from administration, counsellors and guardians, shown only where the settings
        /// allow it.
        /// </summary>
        private IEnumerable<AbsenceNote> AdminNotes => settings.ShowAdminTeacherNotes
            ? Notes.Where(n => n.NoteType != (int)NoteType.Teacher)
            : Enumerable.Empty<AbsenceNote>();

        /// <summary>
        /// Downloads the student's photo once; until then, and when there is none or it fails,
        /// the default picture stays.
        /// </summary>
        public async Task FetchPicture()
        {
            if (pictureFetched)
                return;

            var url = new[]
            {
                AbsenceItem.PictureMedium,
                AbsenceItem.PictureSmall,
                AbsenceItem.Picture,
                AbsenceItem.PictureLarge
            }.FirstOrDefault(u => !u.IsNullOrEmpty());

            if (url == null)
                return;

            pictureFetched = true;
            try
            {
                var bytes = await ImageDownloader.GetImageBytes(parent.AuthService, url);
                if (ImageHelper.IsImageValid(bytes))
                    PictureSource = ImageSource.FromStream(() => new MemoryStream(bytes));
            }
            catch
            {
                // A missing photo keeps the default picture.
            }
        }

        /// <summary>
        /// In note mode a tap adds a note to this student; otherwise it moves the status on.
        /// </summary>
        public async Task ItemTapped()
        {
            if (!Enabled)
                return;

            if (parent.AddNoteState)
            {
                await parent.AddNote(this);
                return;
            }

            await parent.CycleStatus(this);
        }

        public async Task TooLateTapped()
        {
            if (!Enabled)
                return;

            await parent.UpdateTooLate(this);
        }

        public async Task ShowNote()
        {
            await ShowText(JoinNotes(TeacherNotes), "Notes");
        }

        public async Task ShowAdminNotes()
        {
            await ShowText(JoinNotes(AdminNotes), "AdminNotes");
        }

        public async Task ShowAbsenceReason()
        {
            await ShowText(AbsenceReason, "AbsenceReason");
        }

        public async Task ShowAbsenceMessages()
        {
            var messages = (AbsenceItem.TextMessages ?? new List<AbsenceSms>())
                .Where(m => !m.SmsMessage.IsNullOrEmpty())
                .Select(m => $"{m.SmsReceiveTimestamp}: {m.SmsMessage}");

            await ShowText(string.Join(Environment.NewLine, messages), "AbsenceMessages");
        }

        /// <summary>
        /// Shows a note the server has accepted, without fetching the lesson again.
        /// </summary>
        public void AddNote(string note)
        {
            if (AbsenceItem.Notes == null)
                AbsenceItem.Notes = new List<AbsenceNote>();

            AbsenceItem.Notes.Add(new AbsenceNote
            {
                NoteMessage = note,
                NoteType = (int)NoteType.Teacher,
                NoteOwner = parent.AuthService.Username,
                NoteCreateTime = $"{Time.Now:yyyy-MM-dd HH:mm}",
                NoteDate = $"{Time.Now:yyyy-MM-dd}"
            });

            OnPropertyChanged(nameof(AbsenceNotes));
            OnPropertyChanged(nameof(HasExtraInfo));
        }

        /// <summary>
        /// Nothing is shown when there is no text, as for notes the settings hide.
        /// </summary>
        private async Task ShowText(string text, TranslationString title)
        {
            if (text.IsNullOrEmpty())
                return;

            await parent.ShowDialogBox(new TranslationString(text, true), title, "Ok");
        }

        /// <summary>
        /// Each note as "owner: message", one per line.
        /// </summary>
        private static string JoinNotes(IEnumerable<AbsenceNote> notes)
        {
            return string.Join(Environment.NewLine, notes
                                                    .Where(n => !n.NoteMessage.IsNullOrEmpty())
                                                    .Select(n => n.NoteOwner.IsNullOrEmpty() ? n.NoteMessage : $"{n.NoteOwner}: {n.NoteMessage}"));
        }
    }
}
