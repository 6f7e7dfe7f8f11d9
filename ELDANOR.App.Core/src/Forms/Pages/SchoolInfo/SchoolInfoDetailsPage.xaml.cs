/*
 * Builds the page's cell rows in code: each time the binding context changes, one
 * SchoolInfoDetailsCell per item in the view model's Cells is added to StackCells.
 */
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
    using System.Linq;
    using ViewModels.SchoolInfo;

    ///<inheritdoc />
    public partial class SchoolInfoDetailsPage : BaseContentPage
    {
        ///<inheritdoc />
        public SchoolInfoDetailsPage()
        {
            InitializeComponent();
        }

        ///<inheritdoc />
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            RefreshCells();
        }

        private void RefreshCells()
        {
            // A null view model, null Cells or an empty list returns early, leaving any existing
            // cells in place.
            if (this.ViewModel?.Cells?.Any() != true)
                return;

            // Clearing first stops a new context from appending onto the previous rows.
            this.StackCells.Children.Clear();

            foreach (var cell in this.ViewModel.Cells)
            {
                var cellInstance = new SchoolInfoDetailsCell
                {
                    BindingContext = cell
                };

                this.StackCells.Children.Add(cellInstance);
            }
        }

        /// <summary>
        /// Gets the current view model.
        /// </summary>
        public SchoolInfoDetailsViewModel ViewModel => this.BindingContext as SchoolInfoDetailsViewModel;
    }
}
