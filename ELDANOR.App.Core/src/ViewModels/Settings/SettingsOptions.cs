/*
 * Defines the row models for the settings screen: an abstract SettingOption with a
 * change-notifying Title and Enabled, plus subclasses for sections, text fields, checkboxes, radio
 * choices, buttons, nested groups, menu order and the changelog. Editable rows hold their current
 * value and pass it to a save delegate supplied at construction when ExecuteSave is called. The
 * other rows return an already completed task and save nothing. The changelog row downloads JSON,
 * orders the entries by version and builds an HTML page that is filtered to the installed app
 * version and then cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources.JsonParse;
using Newtonsoft.Json;
using ELDANOR.Data.Api.Interfaces;
using static ELDANOR.Common.App;
using ELDANOR.Data.Models.Settings;

namespace ELDANOR.App.Core.ViewModels.Settings
{
    /// <summary>
    /// Base for one row on the settings screen; each subclass decides what ExecuteSave persists.
    /// </summary>
    public abstract class SettingOption : ViewModel
    {
        private string _title;
        public string Title
        {
            get { return this._title; }
            set
            {
                // Ordinal comparison skips change notifications when the same text is set again.
                if (string.Equals(this._title, value, StringComparison.Ordinal)) return;
                this._title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Rows start enabled; like the other setters, only a real change raises PropertyChanged.
        /// </summary>
        private bool _enabled = true;
        public bool Enabled
        {
            get { return this._enabled; }
            set
            {
                if (this._enabled == value) return;
                this._enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        protected SettingOption(string title)
        {
            // Going through the property raises PropertyChanged during construction, before any
            // listener can be attached.
            Title = title;
        }

        /// <summary>
        /// Persists the row's current value; rows that hold no value return a task that has already
        /// completed.
        /// </summary>
        public abstract Task ExecuteSave();
    }

    public class MainMenuOrderSettingOption : SettingOption
    {
        public MainMenuOrderSettingOption(string title) : base(title)
        {
        }

        public override Task ExecuteSave()
        {
            // There is nothing to persist, so this returns a completed task with the result true.
            return Task.FromResult(true);
        }
    }

    public class ChangelogSettingOption : SettingOption
    {
        /// <summary>
        /// Cached HTML page; null or empty means the page has not been built yet.
        /// </summary>
        private string changelog;

        public ChangelogSettingOption(string title) : base(title)
        {
        }

        public override Task ExecuteSave()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Caches the built page after the first successful fetch; a failed request returns null
        /// and caches nothing, so the next call tries again.
        /// </summary>
        public async Task<string> FetchChangelog(IDeviceInfoService deviceInfo)
        {
            if (!string.IsNullOrEmpty(changelog))
                return changelog;

            var json = string.Empty;
            // A new HttpClient is created and disposed on each uncached fetch; the body is read
            // inside the using block, before the client is disposed.
            using (var http = new System.Net.Http.HttpClient())
            {
                var response = await http.GetAsync(Changelog.ChangelogViewModel.LogUrl);
                if (!response.IsSuccessStatusCode)
                    return null;

                json = await response.Content.ReadAsStringAsync();
            }

            // JSON parsing and HTML building run off the calling thread.
            var html = await Task.Factory.StartNew(() =>
            {
                // Newest build first; entries of the same build keep their Id order. The ordering
                // is by version, so "1.10" sorts after "1.9".
                var logs = JsonHandler.DeserializeObject<List<ChangelogLogItem>>(json).OrderByDescending(t => t.BuildVersion, Comparer<string>.Create(CompareVersions)).ThenBy(t => t.Id);

                // Android list items get a 36px font; on other platforms the style block is left
                // empty.
                var sb = new StringBuilder(@"
<html lang=""en-DK"">
<head>
    <style>
" + (deviceInfo.OperatingSystem == OS.Android ? "ul li { font-size: 36px; }" : string.Empty) + @"
    </style>
</head>
<body>
");
                sb.Append("<h2>ELDANOR App Changelog</h2>");
                sb.Append("<br/>");

                // Read once so that every entry is compared against the same installed version.
                var appVersion = deviceInfo.AppVersion;
                string lastBuildVersion = null;
                foreach (var log in logs)
                {
                    // Hides entries for builds newer than the installed app, e.g. app 1.2.0 skips
                    // a 1.3.0 entry.
                    if (CompareVersions(appVersion, log.BuildVersion) < 0) continue;

                    // Logs arrive grouped by version, so a new heading and list open only when the
                    // version changes, closing the previous list first.
                    if (log.BuildVersion != lastBuildVersion)
                    {
                        // The first heading has no open list before it, so nothing needs closing.
                        if (!string.IsNullOrEmpty(lastBuildVersion))
                            sb.Append("</ul>");

                        lastBuildVersion = log.BuildVersion;

                        sb.Append("<br/>");
                        // Version and log text are HTML-encoded, so a character such as < in the
                        // feed shows as text instead of becoming markup.
                        sb.Append($"<h3>Version {System.Net.WebUtility.HtmlEncode(log.BuildVersion)}</h3>");
                        // Shows the day, the full month name and a four-digit year; the month name
                        // follows the current culture, because interpolation formats with it.
                        sb.Append($"<h5>Release date: {log.ReleaseDate:dd MMMM yyyy}</h5>");

                        sb.Append("<ul>");
                    }

                    sb.Append($"<li>{System.Net.WebUtility.HtmlEncode(log.LogText)}</li>");
                    sb.Append("<br/>");
                }

                // Closes the last open list; this is skipped when the feed was empty or every
                // entry was filtered out, leaving only the page title.
                if (!string.IsNullOrEmpty(lastBuildVersion))
                    sb.Append("</ul>");

                sb.Append("</body></html>");

                return sb.ToString();
            });

            // The page always has at least the title and body tags, so it is never empty and later
            // calls return the cache.
            changelog = html;
            return changelog;
        }

        /// <summary>
        /// Compares as System.Version when both parse, e.g. "1.10" &gt; "1.9"; otherwise falls back
        /// to ordinal string order.
        /// </summary>
        internal static int CompareVersions(string left, string right)
        {
            Version leftVersion, rightVersion;
            if (Version.TryParse(left, out leftVersion) && Version.TryParse(right, out rightVersion))
                return leftVersion.CompareTo(rightVersion);

            // Version.TryParse needs at least major.minor, so "1" or "1.2-beta" fall back to
            // ordinal order; for example, "1.2-beta" vs "1.10" compares '2' with '1' at the third
            // character, so "1.2-beta" ranks higher. A null sorts before any string.
            return String.CompareOrdinal(left, right);
        }
    }

    public class SectionSettingOption : SettingOption
    {
        public SectionSettingOption(string title) : base(title)
        {
        }

        public override Task ExecuteSave()
        {
            // Section headers hold no value to save.
            return Task.FromResult<object>(null);
        }
    }

    public class TextSettingOption : SettingOption
    {
        private string _placeholder;
        public string Placeholder
        {
            get { return this._placeholder; }
            set
            {
                if (string.Equals(this._placeholder, value, StringComparison.Ordinal)) return;
                this._placeholder = value;
                OnPropertyChanged(nameof(Placeholder));
            }
        }

        private string _content;
        private readonly Func<string, Task> saveOption;

        public string Content
        {
            get { return this._content; }
            set
            {
                if (string.Equals(this._content, value, StringComparison.Ordinal)) return;
                this._content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        public TextSettingOption(string title, string placeholder, Func<string, Task> saveOption) : base(title)
        {
            // Content starts null, so saving an untouched field passes null to the delegate.
            this.saveOption = saveOption;
            Placeholder = placeholder;
        }

        public override Task ExecuteSave()
        {
            return this.saveOption(Content);
        }
    }

    public class CheckboxSettingOption : SettingOption
    {
        private readonly Func<bool, Task> saveOption;

        /// <summary>
        /// Starts false until the view or the caller sets it.
        /// </summary>
        private bool value;
        public bool Value
        {
            get { return this.value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public CheckboxSettingOption(string title, Func<bool, Task> saveOption) : base(title)
        {
            this.saveOption = saveOption;
        }

        public override Task ExecuteSave()
        {
            return this.saveOption(Value);
        }
    }

    public class RadioSettingOption<T> : SettingOption
    {
        private readonly Func<T, string> getTitle;
        private readonly Func<T, Task> saveOption;

        private List<T> options;
        public List<T> Options
        {
            get { return this.options; }
            set
            {
                // For List<T> this is reference equality, so assigning a new list with the same
                // items still raises both notifications.
                if (Equals(this.options, value)) return;
                this.options = value;
                // SelectedTitle depends on both Options and SelectedIndex, so either change raises
                // it.
                OnPropertyChanged(nameof(SelectedTitle));
                OnPropertyChanged(nameof(Options));
            }
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                // Not range-checked here; the index must be valid for Options before SelectedTitle
                // or ExecuteSave reads it.
                if (this.selectedIndex == value) return;
                this.selectedIndex = value;
                OnPropertyChanged(nameof(SelectedTitle));
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        /// <summary>
        /// Throws if Options is null or SelectedIndex is outside its range.
        /// </summary>
        public string SelectedTitle => getTitle(this.Options[this.SelectedIndex]);

        public string TitleFor(T option)
        {
            // Lets the view label each option with the same formatter that SelectedTitle uses.
            return getTitle(option);
        }

        public RadioSettingOption(string title, List<T> options, int selectedIndex, Func<T, string> getTitle, Func<T, Task> saveOption) : base(title) 
        {
            this.getTitle = getTitle;
            this.saveOption = saveOption;
            // getTitle is assigned before Options so the SelectedTitle notification can be
            // evaluated.
            Options = options;
            // The field starts at 0, so passing 0 raises no notification; the Options setter has
            // already refreshed SelectedTitle.
            SelectedIndex = selectedIndex;
        }

        public override Task ExecuteSave()
        {
            // Passes the chosen option value itself, not its index, to the save delegate.
            return this.saveOption(this.Options[this.SelectedIndex]);
        }
    }

    public class ButtonSettingOption : SettingOption
    {
        private readonly Action onClick;

        public ButtonSettingOption(string title, Action onClick) : base(title)
        {
            this.onClick = onClick;
        }

        public void Trigger()
        {
            // Runs the action synchronously on the calling thread; ExecuteSave does nothing for
            // buttons.
            this.onClick();
        }

        public override Task ExecuteSave()
        {
            return Task.FromResult<object>(null);
        }
    }

    public class SubSettingOption : SettingOption
    {
        public ObservableCollection<SettingOption> SubOptions { get; } = new ObservableCollection<SettingOption>();

        public SubSettingOption(string title) : base(title)
        {
        }

        public override Task ExecuteSave()
        {
            // Child rows are not saved from here; each SubOptions entry has its own ExecuteSave.
            return Task.FromResult<object>(null);
        }
    }
}
