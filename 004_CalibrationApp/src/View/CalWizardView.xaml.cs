using System.Windows;
using CalibrationApp.ViewModel;

namespace CalibrationApp.View
{
    /// <summary>
    /// The wizard's window: the steps, the current page and the Back/Next/Cancel buttons. Its
    /// view model (made in the XAML) reads the command line; the window closes when the wizard
    /// asks to (Finish or Cancel).
    /// </summary>
    public partial class CalWizardView : Window
    {
        public CalWizardView()
        {
            InitializeComponent();
            ((CalWizardViewModel)DataContext).RequestClose += (sender, e) => Close();
        }
    }
}
