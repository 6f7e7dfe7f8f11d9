using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.AbsenceStatistic
{
    /// <summary>
    /// Uses AbsenceTimetableCell.xaml.
    /// Custom <see cref="ViewCell"/> to display the timetable and absences in different way.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsenceTimetableCell : ViewCell
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AbsenceTimetableCell()
        {
            // Builds the XAML layout; StringToVisible, ThemeCard and ThemeText must resolve from
            // outer resources, or loading fails.
            InitializeComponent();
        }
    }
}
