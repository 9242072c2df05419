/*
 * Base sub-page contract whose four members match Control, so a UserControl implementing it needs
 * no extra code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IMethodSubPageView
    {
        bool AutoScroll { get; set; }
        Color BackColor { get; set; }
        DockStyle Dock { get; set; }
        Control Parent { get; set; }
    }
}
