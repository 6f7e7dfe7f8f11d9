using System;

namespace ELDANOR.App.Core.Forms.Pages.General
{
    /// <summary>
    /// Class is used to store information for the AbsenceTemplateSelectorPage.
    /// </summary>
    public class AbsenceTemplateSelectorSettings
    {
        #region Fields and Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="AbsenceTemplateSelectorSettings"/> class.
            /// </summary>
            public AbsenceTemplateSelectorSettings()
            {
            }
        #endregion

        #region Properties

            /// <summary>
            /// Gets or sets a value indicating whether [allow custom message].
            /// </summary>
            public bool AllowCustomMessage { get; set; }

            /// <summary>
            /// The items that the user can select from.
            /// </summary>
            public Tuple<string, object>[] Items { get; set; }

            /// <summary>
            /// HeaderText displayed above the predefined messages.
            /// </summary>
            public string PredefinedHeader { get; set; }

            /// <summary>
            /// HeaderText displayed above custom message.
            /// </summary>
            public string CustomMessageHeader { get; set; }

            /// <summary>
            /// Text displayed above the custom messages.
            /// </summary>
            public string CustomMessageText { get; set; }

            /// <summary>
            /// Gets or sets the title.
            /// </summary>
            public string Title { get; set; }
        #endregion
    }
}
