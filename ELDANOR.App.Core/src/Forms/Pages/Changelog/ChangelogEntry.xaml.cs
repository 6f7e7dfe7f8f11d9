using ELDANOR.App.Core.ViewModels.Changelog;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.Changelog
{
    /// <summary>
    /// Changelog entry.
    /// </summary>
    public partial class ChangelogEntry : ContentView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ChangelogEntry"/> class.
        /// </summary>
        public ChangelogEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when binding context changed.
        /// </summary>
        protected override void OnBindingContextChanged()
		{
            base.OnBindingContextChanged();

            // Rows are rebuilt on every context change, because the rows are built in code and are
            // not bound.
            RefreshItems();
		}

        /// <summary>
        /// Refreshs the items.
        /// </summary>
		private void RefreshItems()
        {
            // Clear first, so a new context never adds to old rows. A context that is not a
            // ChangelogVersion leaves the list empty.
            StackEntries.Children.Clear();

            if (ViewModel == null) return;

            foreach (var changelog in ViewModel.Items)
            {
                StackEntries.Children.Add(new Label { Text = changelog.LogText, Margin = new Thickness(8, 4), FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) });
                // A separator follows every note, including the last one. Empty Items produces no
                // rows.
                StackEntries.Children.Add(new Controls.SeparatorView());
            }
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ChangelogVersion ViewModel => BindingContext as ChangelogVersion;
    }
}
