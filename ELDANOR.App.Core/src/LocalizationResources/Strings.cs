using System.Globalization;
using System.Resources;

namespace ELDANOR.App.LocalizationResources
{
    /// <summary>
    /// Strongly typed access to Strings.resx. The build names the embedded resource after the
    /// project's root namespace and the file's path in the project, so the name passed to the
    /// ResourceManager must change if the file or the project moves. A missing key reads as null.
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ELDANOR.App.Core.src.LocalizationResources.Strings", typeof(Strings).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the properties read in; null means the current UI culture. The Translator
        /// sets it to the app's language.
        /// </summary>
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string ViewModeUndefined => ResourceManager.GetString("ViewModeUndefined", resourceCulture);

        public static string ViewModeMonth => ResourceManager.GetString("ViewModeMonth", resourceCulture);

        public static string ViewModeWeek => ResourceManager.GetString("ViewModeWeek", resourceCulture);

        public static string ViewModeDay => ResourceManager.GetString("ViewModeDay", resourceCulture);
    }
}
