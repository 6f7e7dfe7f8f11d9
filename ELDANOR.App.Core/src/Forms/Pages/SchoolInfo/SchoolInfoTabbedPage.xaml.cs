/*
 * Tabbed page that takes its view model from the resolver, colours its tab bar, and passes page
 * lifecycle to the view model: Focused and then Initialize on appearing, Unfocused on
 * disappearing. Each tab switch logs an analytics event naming the selected page's type.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using ELDANOR.App.Core.Forms.Styles;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.SchoolInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
    public partial class SchoolInfoTabbedPage : TabbedPage
    {
        public SchoolInfoTabbedPage(IResolver resolver)
        {
            InitializeComponent();
            // The ViewModel property reads this back by cast, so assigning another BindingContext
            // type makes the lifecycle calls below fail.
            BindingContext = resolver.Get<SchoolInfoViewModel>();
            BarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
            BarBackgroundColor = EldanorStyles.ColorPrimary;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Focused runs before Initialize is awaited; because the method is async void, the
            // caller never awaits Initialize or sees its exceptions.
            ViewModel.Focused();
            await ViewModel.Initialize();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.Unfocused();
        }

        /// <summary>
        /// Yields null when BindingContext is not a SchoolInfoViewModel.
        /// </summary>
        public SchoolInfoViewModel ViewModel => BindingContext as SchoolInfoViewModel;

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            EldanorApp.LogAnalytic("SchoolInfo Changed page",
                               new Dictionary<string, string>
                               {
                                   {"Selected page", CurrentPage.GetType().Name ?? "N/A"}
                               }
                              );
        }
    }
}
