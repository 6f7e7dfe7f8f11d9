/*
 * Serializable description of one link: its text, target URL, SSO flag, system, optional picture
 * and sort order. String fields start empty rather than null.
 */
using System;

namespace ELDANOR.Data.Models
{
    [Serializable]
    public class LinkItem
    {
        public int Id { get; set; }
        public string Description { get; set; } = "";

        public string LinkText { get; set; } = "";

        public string Url { get; set; } = "";

        public bool Sso { get; set; }

        public string System { get; set; } = "";

        public bool Written2WebFolder { get; set; }

        /// <summary>
        /// The Picture flag is kept apart from PicturePath and PictureId, and nothing here keeps
        /// the three consistent.
        /// </summary>
        public bool Picture { get; set; }
        public string PicturePath { get; set; } = "";

        public int PictureId { get; set; }

        public int SortOrder { get; set; }
    }
}
