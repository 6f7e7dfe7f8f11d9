/*
 * One news entry with title, description, image, link, publish window and an app-news flag. It can
 * be built empty or from four core fields.
 */
using System;

namespace ELDANOR.Data.Models
{
    public class NewsItem
    {
        public int Id { get; set; }
        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The publish start is kept both as text here and as a DateTime further down, and nothing
        /// keeps the two in step.
        /// </summary>
        public string PublishStartDate { get; set; }

        public string ImageUrl { get; set; }

        public string Link { get; set; }
        public string LargePictureUrl { get; set; }
        public bool EldanorAppNews { get; set; }

        public DateTime PublishStartDateTime { get; set; }
        /// <summary>
        /// Nullable, so it stays null until an end is assigned.
        /// </summary>
        public DateTime? PublishEndDateTime { get; set; }

        public NewsItem() { }

        /// <summary>
        /// Sets only these four; Id, Link, LargePictureUrl, the flag and both DateTime fields keep
        /// their defaults.
        /// </summary>
        public NewsItem(string title, string description, string pubDate, string imageUrl)
        {
            Title = title;
            Description = description;
            PublishStartDate = pubDate;
            ImageUrl = imageUrl;
        }
    }
}
