using System;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// One note of the changelog service; the notes of one build share BuildVersion and
    /// ReleaseDate.
    /// </summary>
    public class ChangelogLogItem
    {
        public int Id { get; set; }

        public string BuildVersion { get; set; }

        public DateTime ReleaseDate { get; set; }

        public string LogText { get; set; }
    }
}
