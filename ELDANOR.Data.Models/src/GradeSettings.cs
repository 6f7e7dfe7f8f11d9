/*
 * Configures the grade view: which GradeItem columns to show, the view type, and the list of terms
 * that splits grades by period.
 */
using System;
using System.Collections.Generic;
using static ELDANOR.Common.App;

namespace ELDANOR.Data.Models
{
    public class GradeSettings
    {
        /// <summary>
        /// Must match property names in Class GradeItem.
        /// </summary>
        public List<string> UseColumns { get; set; }

        /// <summary>
        /// Nothing links this to GradesViewType, so setting one leaves the other unchanged.
        /// </summary>
        [Obsolete("Use GradesViewType instead")]
        public DefaultGradeView DefaultGradeView { get; set; }
        public GradesViewType GradesViewType { get; set; }

        public List<GradeItemTerm> Terms { get; set; }
    }
}
