using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.General
{
    /// <summary>
    /// Class is used to select an absence template message.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsenceTemplateSelectorPage
    {
        #region Constructor and destructor

            /// <summary>
            /// Initializes a new instance of the <see cref="AbsenceTemplateSelectorPage"/> class.
            /// </summary>
            /// <param name="settings">The settings.</param>
            public AbsenceTemplateSelectorPage(AbsenceTemplateSelectorSettings settings)
            {
                // The named sections must exist before the binding context is set, because setting
                // it runs OnBindingContextChanged.
                InitializeComponent();
                BindingContext = settings;
            }
        #endregion

        #region Properties

            /// <summary>
            /// Returns the page binding context (<see cref="BindableObject.BindingContext"/>) as a  <see cref="AbsenceTemplateSelectorSettings" /> object.
            /// </summary>
            public AbsenceTemplateSelectorSettings Settings
            {
                get => BindingContext as AbsenceTemplateSelectorSettings;
            }
        #endregion

        #region Events

            /// <summary>
            /// Occurs when an item is selected.
            /// </summary>
            public event EventHandler<object> Selected;
        #endregion

        #region Event handling methods

            /// <summary>
            /// Called immediately after the binding context for this instance changes.
            /// Overridden method to show what type of settings the page has loaded.
            /// </summary>
            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();

                // The handler also runs when the context is cleared, and there is nothing to build
                // then.
                if (Settings == null)
                    return;

                if (Settings.AllowCustomMessage)
                {
                    // The section lives in the page resources, not in the table, so it must be
                    // added by hand; the check keeps a second binding change from adding it twice.
                    if (!TblMessages.Root.Contains(SectionEnterMessage))
                    {
                        TblMessages.Root.Add(SectionEnterMessage);
                    }
                }
                else if (TblMessages.Root.Contains(SectionEnterMessage))
                {
                    TblMessages.Root.Remove(SectionEnterMessage);
                }

                // Clearing first keeps a new binding context from leaving the old cells behind or
                // adding duplicates.
                SectionPredefined.Clear();

                // Items is not checked for null, so a settings object without Items throws here.
                foreach (var setting in Settings.Items)
                {
                    var cell = new AbsenceTemplateSelectorCell
                    {
                        BindingContext = setting,
                    };

                    cell.Tapped += CellPredefined_OnTapped;
                    SectionPredefined.Add(cell);
                }
            }

            /// <summary>
            /// Handles the OnTapped event of the CellPredefined control.
            /// </summary>
            private async void CellPredefined_OnTapped(object sender, EventArgs eventArgs)
            {
                // Every predefined cell is given a Tuple<string, object> from Settings.Items as
                // its context, so this cast holds; Item2 is the value reported to the caller.
                var data = (Tuple<string, object>)((BindableObject)sender).BindingContext;

                await SelectedItem(data.Item2);
            }

            /// <summary>
            /// Handles the OnTapped event of the CellOptionalText control.
            /// </summary>
            private async void CellOptionalText_OnTapped(object sender, EventArgs e)
            {
                // Null tells the caller that no predefined message was picked and the user wants
                // to write their own.
                await SelectedItem(null);
            }
        #endregion

        #region Private methods

            /// <summary>
            /// Navigates backward once and informs the subscribers which item was selected.
            /// </summary>
            /// <param name="selectedItem">The item that was selected.</param>
            private async Task SelectedItem(object selectedItem)
            {
                // Move back 
                await Navigation.PopAsync(true);

                // Send event
                Selected?.Invoke(this, selectedItem);
            }
        #endregion
    }
}
