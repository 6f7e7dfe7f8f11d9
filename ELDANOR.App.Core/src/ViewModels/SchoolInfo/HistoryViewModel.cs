/*
 * Shows the school's history entry under a translated, upper-cased title, and raises change
 * notifications when Init assigns a new entry.
 */
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.Data.Models.SchoolInformation;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
    public class HistoryViewModel : SchoolInfoDetailsViewModel
    {
        private readonly ITranslator textSource;
        private HistoryItem history;

        public override string Icon { get; } = "explore.png";

        public HistoryViewModel(ITranslator textSource)
        {
            this.textSource = textSource;
        }

        public HistoryItem History
        {
            get { return this.history; }
            // An equal value is ignored, so initialising again with the same entry sends no
            // notifications; otherwise the dependent ImageUrl and Description are announced along
            // with History itself.
            private set
            {
                if (Equals(this.history, value)) return;
                this.history = value;
                OnPropertyChanged(nameof(ImageUrl));
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(History));
            }
        }

        public void Init(HistoryItem item)
        {
            History = item;
        }

        public override string Title => textSource.GetText("SchoolInfoViewModelTitle").ToUpper();

        /// <summary>
        /// Null-conditional reads let the view bind before Init, with ImageUrl and the description
        /// input then null.
        /// </summary>
        public override string ImageUrl => History?.ImageUrlLarge ?? History?.ImageUrlSmall;

        public override string Description => HtmlHelper.ReplaceHtml(History?.Description);
    }
}
