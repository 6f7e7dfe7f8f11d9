/*
 * Shows the changelog entries that apply to the running build. Init logs an analytics event,
 * clears ChangelogEntries and then downloads the log inside a task wrapped by
 * TaskHelper.LongRunLoading. The JSON items are grouped by build version into ChangelogVersion
 * objects and sorted newest first. The sorted groups are then appended to the collection in one
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.Settings;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.ViewModels.Changelog
{   
    public class ChangelogViewModel : BaseViewModel
    {
        /// <summary>
        /// The changelog service's address; a mutable static field like AzureApi.BaseUrl, so a
        /// run can point it at another host.
        /// </summary>
        public static string LogUrl = "https://changelog.example/api/log?categoryid=3";

        /// <summary>
        /// The collection is created once and never replaced; Init clears and refills this same
        /// instance, so bindings keep a valid reference.
        /// </summary>
        public ObservableRangeCollection<ChangelogVersion> ChangelogEntries { get; } =
            new ObservableRangeCollection<ChangelogVersion>();
        
        #region .ctor

        public ChangelogViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator) :
            base(deviceInfo, dialogs, fileManager, authService, eventAggregator) {}

        #endregion


        protected override async Task Init()
        {
            EldanorApp.LogAnalytic("Changelog viewed", new Dictionary<string, string>());

            ChangelogEntries.Clear();

            // StartNew with an async lambda yields a task whose result is the inner task, so the
            // first await gets that inner task and the second gets the list.
            var log = await await TaskHelper.LongRunLoading(Task.Factory.StartNew(async () =>
            {
                string data;
                using (var http = new HttpClient())
                {
                    var httpResponseMessage =
                        await http.GetAsync(LogUrl);

                    if (!httpResponseMessage.IsSuccessStatusCode)
                    {
                        // A failed request yields an empty list, so AddRange below adds nothing.
                        return new List<ChangelogVersion>();
                    }

                    data = await httpResponseMessage.Content.ReadAsStringAsync();
                }

                var changelog = JsonHandler.DeserializeObject<List<ChangelogLogItem>>(data);

                // This version is compared against each item's BuildVersion to filter out entries
                // for later builds.
                var currentBuildVersion = DeviceInfo.AppVersion;

                var list = new List<ChangelogVersion>();

                foreach (var item in changelog)
                {
                    // Version comparison, so "10.0" sorts after "9.0"; entries newer than the
                    // running build are skipped.
                    if (ChangelogSettingOption.CompareVersions(currentBuildVersion, item.BuildVersion) < 0) continue;

                    // Grouping uses exact string equality with a linear search. Items sharing a
                    // BuildVersion string merge into one ChangelogVersion, whose ReleaseDate comes
                    // from the first item seen.
                    var version = list.FirstOrDefault(v => v.BuildVersion == item.BuildVersion);

                    if (version == null)
                    {
                        version = new ChangelogVersion(item.BuildVersion, item.ReleaseDate);
                        list.Add(version);
                    }

                    version.AddItem(item);
                }

                // Descending order puts the newest build first, within the same version
                // ordering used above.
                return list.OrderByDescending(t => t.BuildVersion, Comparer<string>.Create(ChangelogSettingOption.CompareVersions)).ToList();
            }), this, 400);

            // All groups are added in one AddRange after the Clear at the start, so running Init
            // again replaces the entries instead of duplicating them.
            ChangelogEntries.AddRange(log);
        }
    }
}
