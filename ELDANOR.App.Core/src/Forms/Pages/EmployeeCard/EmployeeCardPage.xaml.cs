/*
 * Shows an employee card and opens the user info page from it. Each time the page appears it waits
 * for the view model to load, then rebuilds a two-column grid. The grid holds a header and
 * bold-text section for each non-empty value (username, birthday), with a logo under them spanning
 * both columns. Tapping the photo area resolves a user info page and pushes it onto the navigation
 * stack.
 */
using System.Collections.Generic;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.Forms.Pages.StudentCard;
using ELDANOR.App.Core.Forms.Pages.UserInfo;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.CardId;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.EmployeeCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeCardPage : BaseContentPage
    {
        /// <summary>
        /// Kept after construction so the tap handler can resolve the user info page later.
        /// </summary>
        private readonly IResolver resolver;

        public EmployeeCardPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();

            // The ViewModel property reads this back by casting BindingContext, so it returns null
            // if another object is bound later.
            var viewModel = resolver.Get<EmployeeCardViewModel>();
            BindingContext = viewModel;
        }

        public EmployeeCardViewModel ViewModel
        {
            get
            {
                return BindingContext as EmployeeCardViewModel;
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Awaiting Initialize first means Username and FormattedBirthday are loaded before
            // InitItems reads them.
            await ViewModel.Initialize();
            InitItems();
        }

        private void InitItems()
        {
            // Only non-empty values are added, so the list holds zero, one or two entries in a
            // fixed order.
            List<(string Header, string BoldText)> itemsData = new List<(string, string)>();

            EmployeeCardViewModel viewModel = ViewModel;

            if (!string.IsNullOrEmpty(viewModel.Username))
            {
                itemsData.Add((ViewModel.TextSource.GetText("EmployeeCardViewModelTitle"), viewModel.Username));
            }

            if (!string.IsNullOrEmpty(ViewModel.FormattedBirthday))
            {
                itemsData.Add((ViewModel.TextSource.GetText("BirthdayHeader"), ViewModel.FormattedBirthday));
            }

            // Clearing children and rows lets repeated appearances rebuild the grid instead of
            // stacking duplicates.
            GridItems.Children.Clear();
            GridItems.RowDefinitions.Clear();

            for (int i = 0; i < itemsData.Count; i++)
            {
                // Even indexes start a new row in column 0. For index 1, column is 1, row is 1 / 2
                // = 0, and the text aligns to End.
                bool isLeft = i % 2 == 0;

                if (isLeft)
                {
                    GridItems.RowDefinitions.Add(new RowDefinition()
                    {
                        Height = GridLength.Auto,
                    });
                }

                StudentCardSection item = new StudentCardSection()
                {
                    TextAlignment = isLeft ? TextAlignment.Start : TextAlignment.End,
                    Header = itemsData[i].Header,
                    Text = itemsData[i].BoldText,
                };

                GridItems.Children.Add(item, isLeft ? 0 : 1, i / 2);
            }

            // Children now holds only the items, so two items give row (2 + 1) / 2 = 1 and one item
            // gives (1 + 1) / 2 = 1. The logo always lands directly below the item rows.
            int logoRow = (GridItems.Children.Count + 1) / 2;

            var logo = new Image
            {
                BackgroundColor = Color.Transparent,
                WidthRequest = Width / 2,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(4, 0),
                Aspect = Aspect.AspectFit,
                Source = ViewModel.Resources.Logo,
            };

            GridItems.Children.Add(logo, 0, logoRow);
            // Spanning both columns lets the centred logo sit in the middle of the whole grid.
            Grid.SetColumnSpan(logo, 2);
        }

        private async void UploadPhotoGrid_Tapped(object sender, System.EventArgs e)
        {
            var page = resolver.Get<UserInfoPage>();
            await Navigation.PushAsync(page);
        }
    }
}
