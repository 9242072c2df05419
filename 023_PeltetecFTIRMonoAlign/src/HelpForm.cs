/*
 * Displays a read-only rich text box set up by InitializeComponent.
 */
using System.Windows.Forms;

namespace Peltetec.FTIR.MonoAlign
{
    public partial class HelpForm : Form
    {
        public HelpForm()
        {
            InitializeComponent();
        }
    }
}
