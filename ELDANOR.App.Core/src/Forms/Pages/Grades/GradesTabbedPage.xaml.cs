/*
 * A tabbed grades page that takes its view model from the resolver and signals it as focused or
 * unfocused while visible. On each appearance it initializes the view model and then switches to
 * the tab matching the stored grade view type. Every tab change is logged as an analytic event
 * with the selected page's type name.
 */
using System.Collections.Generic;
using ELDANOR.App.Core.Forms.Styles;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Grades;
using static ELDANOR.Common.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Grades;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GradesTabbedPage : TabbedPage
{
    #region Constructors

    public GradesTabbedPage(IResolver resolver)
    {
        InitializeComponent();
        BindingContext = resolver.Get<GradesViewModel>();

        BarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
        BarBackgroundColor = EldanorStyles.ColorPrimary;
    }

    #endregion


    #region Properties

    /// <summary>
    /// Returns null if the binding context is set to anything other than a GradesViewModel.
    /// </summary>
    public GradesViewModel ViewModel => BindingContext as GradesViewModel;

    #endregion


    #region Xamarin Forms Overrides

    /// <inheritdoc />
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Focus is signalled before initialization starts, so it is not delayed by the awaited
        // load.
        ViewModel.Focused();
        await ViewModel.Initialize();

        // Without settings the page keeps whichever tab is current.
        if (ViewModel.GradeSettings == null) return;

        // Enum values map to child positions in a fixed order, so at least four children are
        // needed; for example, Period selects Children[2], and other values leave the tab
        // unchanged.
        switch (ViewModel.GradeSettings.GradesViewType)
        {
            case GradesViewType.Day:
                CurrentPage = Children[0];
                break;
            case GradesViewType.Course:
                CurrentPage = Children[1];
                break;
            case GradesViewType.Period:
                CurrentPage = Children[2];
                break;
            case GradesViewType.Type:
                CurrentPage = Children[3];
                break;
        }
    }

    /// <inheritdoc />
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        ViewModel.Unfocused();
    }

    /// <inheritdoc />
    protected override void OnCurrentPageChanged()
    {
        base.OnCurrentPageChanged();
        // This also runs when OnAppearing switches tabs, and a null current page is logged as
        // "N/A".
        EldanorApp.LogAnalytic("Grades Changed page", new Dictionary<string, string>
                                                {
                                                    { "Selected page", CurrentPage?.GetType().Name ?? "N/A" }
                                                });
    }

    #endregion
}
