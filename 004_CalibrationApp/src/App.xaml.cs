using System.Windows;
using CalibrationApp.View;

namespace CalibrationApp
{
    /// <summary>
    /// Shows the wizard's window, which becomes the main window before its view model builds the
    /// pages (their page-change handlers reach for the main window).
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            new CalWizardView().Show();
        }
    }
}
