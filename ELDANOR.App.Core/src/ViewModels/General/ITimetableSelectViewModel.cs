/*
 * Bindable view model for choosing a nullable date that exposes the selected entries and all
 * wrapped timetable entries, with an asynchronous Initialize.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using ELDANOR.App.Core.Models.Timetable;

namespace ELDANOR.App.Core.ViewModels.General
{
    public interface ITimetableSelectViewModel : INotifyPropertyChanged
    {
        DateTime? SelectedDate { get; set; }

        IBaseTimetable[] SelectedItems { get; }

        IBaseTimetable[] TimetableItemsWrap { get; }

        Task Initialize();
    }
}
