/*
 * Minimal timetable entry with start and end times and an all-day flag.
 */
using System;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Models.Timetable
{
    public interface IBaseTimetable
    {
        DateTime StartTime { get; }

        DateTime EndTime { get; }

        bool IsAllDayEvent { get; }
    }
}
