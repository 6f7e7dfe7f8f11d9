/*
 * Code-behind for a cell that builds its layout from XAML and exposes its binding context typed as
 * MainMenuOrderItem.
 */
using System;
using ELDANOR.App.Core.ViewModels.Settings;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    public partial class SettingsMenuOrderCell
    {
        public SettingsMenuOrderCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null BindingContext yields null; a context of any other type makes this cast throw
        /// InvalidCastException.
        /// </summary>
        public MainMenuOrderItem ViewModel => (MainMenuOrderItem)BindingContext;

        private void ImgMoveUp_OnTapped(object sender, EventArgs e)
        {
            
        }

        private void ImgMoveDown_OnTapped(object sender, EventArgs e)
        {
           
        }
    }
}
