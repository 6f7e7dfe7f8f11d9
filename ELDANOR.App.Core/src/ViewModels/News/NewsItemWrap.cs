/*
 * Wraps a news item for display, passing its title, description, picture links and link through
 * unchanged and turning its publish start into date and date-time text. The publish moment comes
 * from the item's stored date-time. When that value is DateTime.MinValue, the getter instead
 * parses the item's publish start string using the translator's current language. Both text
 * properties return null when neither source yields a date.
 */
using System;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Services;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.News
{
    public class NewsItemWrap
    {

        public NewsItemWrap(NewsItem item)
        {
            Item = item;
        }

        public string PublishDateText
        {
            get
            {
                var publishDateTime = PublishDateTime;
                if (publishDateTime is null)
                    return null;
                return publishDateTime.GetValueOrDefault().GetEldanorDateString();
            }
        }

        public string PublishDateAndTimeText
        {
            get
            {
                var publishDateTime = PublishDateTime;
                if (publishDateTime is null)
                    return null;
                return publishDateTime.GetValueOrDefault().GetEldanorDateTimeString();
            }
        }

        public DateTime? PublishDateTime
        {
            get
            {
                var publishDateTime = Item.PublishStartDateTime;
                // MinValue counts as unset. TryParse writes into the same variable, so a failed
                // parse returns null rather than MinValue.
                if (publishDateTime ==  DateTime.MinValue && !DateTime.TryParse(Item.PublishStartDate, Translator.Instance.Language, System.Globalization.DateTimeStyles.AdjustToUniversal, out publishDateTime))
                    return null;
                return publishDateTime;
            }
        }

        public string LargePictureUrl => Item.LargePictureUrl;

        public string PictureUrl => Item.ImageUrl;

        public string Description => Item.Description;

        public string Title => Item.Title;

        public NewsItem Item { get; }

        public bool ShowLink => !StringHelper.IsNullOrEmpty(Item.Link);

        public string Link => Item.Link;
    }
}
