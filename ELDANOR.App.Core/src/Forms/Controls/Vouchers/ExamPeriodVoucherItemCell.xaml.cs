/*
 * A Xamarin.Forms list cell whose layout comes entirely from its compiled XAML.
 */
namespace ELDANOR.App.Core.Forms.Controls.Vouchers {

  using Xamarin.Forms;
  using Xamarin.Forms.Xaml;

  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ExamPeriodVoucherItemCell : ViewCell {

    public ExamPeriodVoucherItemCell() {
      // Builds the XAML layout; named elements stay null until this runs.
      this.InitializeComponent();
    }
  }
}
