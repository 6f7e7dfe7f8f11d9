using System;
using System.Collections.Generic;
using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.ViewModels.Changelog
{
    /// <summary>
    /// The changelog notes of one build, in the order they were added.
    /// </summary>
    public class ChangelogVersion
    {
        private readonly List<ChangelogLogItem> items = new List<ChangelogLogItem>();

        public ChangelogVersion(string buildVersion, DateTime releaseDate)
        {
            BuildVersion = buildVersion;
            ReleaseDate = releaseDate;
        }

        public string BuildVersion { get; }

        public DateTime ReleaseDate { get; }

        /// <summary>
        /// Items is the same list that AddItem appends to, so a reference taken earlier also shows
        /// later additions.
        /// </summary>
        public IReadOnlyList<ChangelogLogItem> Items => items;

        /// <summary>
        /// The item is appended as given, with no null or duplicate check, and Items returns items
        /// in call order.
        /// </summary>
        public void AddItem(ChangelogLogItem item)
        {
            items.Add(item);
        }
    }
}
