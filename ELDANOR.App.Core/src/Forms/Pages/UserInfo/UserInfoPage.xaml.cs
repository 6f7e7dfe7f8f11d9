/*
 * Shows a user's info page whose view model comes from the resolver and is set as the binding
 * context. Each time the page appears, it initializes the view model, then rebuilds the course
 * rows and passes RefreshCourses to MvvmHelper.Listen under the UserCourses property name. The
 * edit button resolves an edit page, hands it the current info item and settings, and pushes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Controls;
using ELDANOR.App.Core.Forms.Pages.UserInfo.Cards;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.UserInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoPage : BaseContentPage
    {
        /// <summary>
        /// Kept after construction so the click handler can resolve the edit page later.
        /// </summary>
        private readonly IResolver resolver;

        public UserInfoPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();

            BindingContext = resolver.Get<UserInfoViewModel>();
        }

        // Using onAppearing since that will be called when the user presses the back button from the edit page.
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Awaited first so the course rows are built from initialized data.
            await ViewModel.Initialize();

            RefreshCourses();
            MvvmHelper.Listen(ViewModel, nameof(ViewModel.UserCourses), RefreshCourses);
        }

        private void RefreshCourses()
        {
            // Clearing first keeps repeated refreshes from stacking duplicate rows.
            if (StackUserInfoContent.Children.Any())
            {
                StackUserInfoContent.Children.Clear();
            }

            // When the card is hidden, the stack is left empty.
            if (!ViewModel.ShowCoursesCard)
            {
                return;
            }

            // A null view model or null course list yields no rows instead of throwing.
            var userCourses = ViewModel?.UserCourses ?? Array.Empty<UserInfoCourseWrapper>();
            for (int i = 0; i < userCourses.Length; i++)
            {
                UserInfoTextView courseView = new UserInfoTextView()
                {
                    BindingContext = userCourses[i],
                };
                courseView.SetBinding(UserInfoTextView.TextProperty, nameof(UserInfoCourseWrapper.Title));
                courseView.SetBinding(UserInfoTextView.TitleProperty, nameof(UserInfoCourseWrapper.Duration));
                StackUserInfoContent.Children.Add(courseView);

                // Separators go only between rows, so three courses give course, separator,
                // course, separator, course.
                if (i < userCourses.Length - 1)
                {
                    StackUserInfoContent.Children.Add(new SeparatorView());
                }
            }
        }

        public UserInfoViewModel ViewModel => BindingContext as UserInfoViewModel;

        private async void BtnEditInfo_OnClicked(object sender, EventArgs e)
        {
            EldanorApp.LogAnalytic("UserInfo EditButton clicked", new Dictionary<string, string>());

            var editPage = resolver.Get<UserInfoEditPage>();
            
            // Init and PushAsync start together, so the edit page may appear before its view model
            // finishes initializing.
            await Task.WhenAll(
                editPage.ViewModel.Init(ViewModel.MyUserInfoItem, ViewModel.MyUserInfoSettings),
                Navigation.PushAsync(editPage)
            );
        }
    }
}
