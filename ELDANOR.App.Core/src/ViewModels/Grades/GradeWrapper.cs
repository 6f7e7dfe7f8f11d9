using System;
using System.Collections.Generic;
using System.Linq;
using ELDANOR.App.Core.Helpers;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.Grades
{
    /// <summary>
    /// One grade as a row: the value in the circle and the text columns the school chose.
    /// </summary>
    public class GradeWrapper
    {
        public GradeWrapper(GradeItem item, IEnumerable<string> columns)
        {
            Item = item;
            // Each name is a GradeItem property; an unknown name gives a null column, which the
            // row hides.
            Columns = columns.Select(GetColumnText).ToArray();
        }

        public GradeItem Item { get; }

        public string GradeValue => Item.GradeValue;

        /// <summary>
        /// The first column is shown in bold, the others below it in grey.
        /// </summary>
        public string[] Columns { get; }

        private string GetColumnText(string propertyName)
        {
            var value = typeof(GradeItem).GetProperty(propertyName)?.GetValue(Item);

            // Dates show without their time of day.
            if (value is DateTime date)
                return date.GetEldanorShortDateString();

            return value?.ToString();
        }
    }
}
