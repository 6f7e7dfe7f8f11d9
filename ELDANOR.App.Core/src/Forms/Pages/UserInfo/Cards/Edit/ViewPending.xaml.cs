/*
 * A content view that builds its layout from its XAML and re-raises two handler calls as public
 * events, leaving the hosting code to decide how to enlarge an image or delete the pending item.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards.Edit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPending : ContentView
    {
        #region Public methods

        public ViewPending()
        {
            InitializeComponent();
        }

        #endregion Public methods

        #region Events
        public event EventHandler DeletePending;

        public event EventHandler EnlargeImage;

        #endregion Events

        #region Event handlers

        void ImageOnclicked(object sender, EventArgs e)
        {
            // Sender and arguments pass through unchanged, and with no subscriber the call does
            // nothing.
            EnlargeImage?.Invoke(sender, e);
        }

        private void BtnPendingPhoto_OnClicked(object sender, EventArgs e)
        {
            DeletePending?.Invoke(sender, e);
        }

        #endregion
    }
}
