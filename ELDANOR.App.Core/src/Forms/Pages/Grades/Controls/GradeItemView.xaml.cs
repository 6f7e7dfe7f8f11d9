/*
 * Shows one grade entry as a series of labels inside StackContent, one label for each column of
 * the bound GradeWrapper. The labels are rebuilt from scratch whenever the binding context
 * changes. The first column is styled bold black as a heading and the other columns grey. The view
 * also carries a two-way bindable ShowBorder flag.
 */
using System;
using ELDANOR.App.Core.ViewModels.Grades;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Grades.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradeItemView : ContentView
    {
        public static readonly BindableProperty ShowBorderProperty = BindableProperty.Create(
            nameof(ShowBorder),
            typeof(bool),
            typeof(GradeItemView), false, BindingMode.TwoWay);

        public GradeItemView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Old labels are removed first so a reused view never keeps the previous item's
            // columns; a null or non-GradeWrapper context leaves it empty.
            this.StackContent.Children.Clear();

            if (this.ViewModel == null)
            {
                return;
            }

            var columns = this.ViewModel.Columns;
            for (int i = 0; i < columns.Length; i++)
            {
                var label = new Label();
                label.Text = columns[i];
                // Empty or null columns still get a hidden label, so label positions stay aligned
                // with column indexes.
                label.IsVisible = !String.IsNullOrEmpty(columns[i]);
                if (i == 0)
                {
                    label.FontAttributes = FontAttributes.Bold;
                    label.TextColor = Color.FromHex("#000000");
                }
                else
                {
                    label.TextColor = Color.FromHex("#707070");
                }

                this.StackContent.Children.Add(label);
            }
        }

        public GradeWrapper ViewModel => this.BindingContext as GradeWrapper;

        public bool ShowBorder
        {
            get
            {
                return (bool)this.GetValue(ShowBorderProperty);
            }
            set
            {
                // Returning on an equal value means setting the same flag twice raises no extra
                // change notification.
                if (this.ShowBorder == value)
                {
                    return;
                }

                this.SetValue(ShowBorderProperty, value);
                this.OnPropertyChanged();
            }
        }
    }
}
