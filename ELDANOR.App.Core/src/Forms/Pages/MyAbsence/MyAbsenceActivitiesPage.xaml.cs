/*
 * Fills the StackCells layout with one cell per activity in the bound view model, showing each
 * activity's absence percentage. The cells are built when the layout is empty and rebuilt whenever
 * the view model reports that Activities changed, until the page disappears.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;

#pragma warning disable 612

namespace ELDANOR.App.Core.Forms.Pages.MyAbsence
{
    public partial class MyAbsenceActivitiesPage : ContentPage
    {
        public MyAbsenceActivitiesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the current Activities subscription, which is disposed before each new one so only
        /// one listener rebuilds the cells.
        /// </summary>
        System.IDisposable listenActivity;

        public AbsenceUserStatisticViewModel ViewModel => BindingContext as AbsenceUserStatisticViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Builds only when empty, so reappearing keeps the existing cells.
            if (!StackCells.Children.Any())
            {
                ActivitiesChanged();
            }

            listenActivity?.Dispose();
            listenActivity = ViewModel.Listen(nameof(ViewModel.Activities), () =>
            {
                ActivitiesChanged();
            });
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (!StackCells.Children.Any())
            {
                ActivitiesChanged();
            }

            listenActivity?.Dispose();
            listenActivity = ViewModel.Listen(nameof(ViewModel.Activities), () =>
            {
                ActivitiesChanged();
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            listenActivity?.Dispose();
        }

        void ActivitiesChanged()
        {
            // The first cell binds its title to DaysBackDate on the inherited binding context and
            // stays even when there are no activities.
            StackCells.Children.Clear();
            var daysBackCell = new MyAbsenceTextDetailCell();
            daysBackCell.SetBinding(MyAbsenceTextDetailCell.TitleProperty, "DaysBackDate");
            StackCells.Children.Add(daysBackCell);

            if (ViewModel.Activities?.Any() != true) { return; }

            foreach (Data.Models.Absence.Students.StudentAbsencePrActivity item in ViewModel.Activities)
            {
                float totalAct = item.present + item.legal + item.late + item.illegal;
                string name = item.name;
                if (StringHelper.IsNullOrEmpty(name))
                {
                    name = item.activity;
                }

                // Gives the share of non-present records: present 6, legal 2, late 1 and illegal 1
                // give 4 / 10 * 100 = 40, shown as "40.00%"; a zero total gives 0.
                float percentage = totalAct > 0 ? (item.late + item.illegal + item.legal) / (totalAct) * 100 : 0f;

                // The comma is replaced so the detail always uses a dot decimal separator,
                // whatever the culture.
                StackCells.Children.Add(new MyAbsenceTextDetailCell()
                {
                    Title = name,
                    Detail = (percentage.ToString("F2").Replace(",", ".")) + "%"
                });
            }
        }
    }
}
