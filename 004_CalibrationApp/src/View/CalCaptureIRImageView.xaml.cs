/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using CalibrationApp.ViewModel;

namespace CalibrationApp.View
{
    public partial class CalCaptureIRImageView : UserControl
    {
        public CalCaptureIRImageView()
        {
            // Builds the elements declared in XAML; they don't exist until this runs.
            InitializeComponent();
        }
    }

}
