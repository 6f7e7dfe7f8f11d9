/*
 * Lays out a news list row so its description label takes over the space of a missing title.
 * Whenever the binding context changes, the bound item's Title picks one of two fixed layouts for
 * LblDescription.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ELDANOR.App.Core.ViewModels.News;

namespace ELDANOR.App.Core.Forms.Pages.News
{
    public partial class NewsListItem : ContentView
    {
        public NewsListItem()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null context, or one that is not a NewsItemWrap, keeps whatever layout the label
            // already has.
            if (ViewModel == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(ViewModel.Title))
            {
                MissingTitle();
            }
            else
            {
                HasTitle();
            }
        }

        public NewsItemWrap ViewModel
        {
            get { return BindingContext as NewsItemWrap; }
        }

        private void HasTitle()
        {
            Grid.SetRow(LblDescription, 1);
            Grid.SetRowSpan(LblDescription, 1);
            LblDescription.MaxLines = 2;
            // The negative top margin pulls the description up under the title.
            LblDescription.Margin = new Thickness(0, -4, 12, 0);
        }

        private void MissingTitle()
        {
            Grid.SetRow(LblDescription, 0);
            // Spanning both rows gives room for a third line.
            Grid.SetRowSpan(LblDescription, 2);
            LblDescription.MaxLines = 3;
            LblDescription.Margin = new Thickness(0, 0, 12, 0);
        }
    }
}
