/*
 * Displays one news item by making the passed NewsItemWrap the page's binding context, and opens
 * that item's Link through the system launcher when the link button is clicked.
 */
using System;
using System.CodeDom.Compiler;
using ELDANOR.App.Core.ViewModels.News;
using Xamarin.Essentials;

namespace ELDANOR.App.Core.Forms.Pages.News
{
    public partial class NewsDetailsPage : BaseContentPage
    {
        public NewsDetailsPage ()
        {
            InitializeComponent ();
        }

        public void Initialize ( NewsItemWrap item )
        {
            BindingContext = item;
        }

        /// <summary>
        /// Null until Initialize has set a NewsItemWrap.
        /// </summary>
        public NewsItemWrap ViewModel => (BindingContext as NewsItemWrap);

        private void BtnLink_OnClicked ( object sender, EventArgs e )
        {
            try
            {
                // OpenAsync is not awaited, so the catch sees only synchronous failures, such as
                // the Uri constructor rejecting a null or malformed Link.
                Launcher.OpenAsync ( new Uri ( ViewModel.Link ) );
            }
            catch ( Exception ex )
            {
            }
        }
    }
}
