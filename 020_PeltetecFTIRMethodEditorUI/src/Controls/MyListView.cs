using System.Windows.Forms;

namespace Peltetec.FTIR.Common
{
    /// <summary>
    /// A ListView whose double click toggles an item's check box only when DoubleClickDoesCheck is set.
    /// </summary>
    public class MyListView : ListView
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        public bool DoubleClickDoesCheck { get; set; } = true;

        protected override void WndProc(ref Message m)
        {
            // The native list view toggles the check box on a double click; without
            // DoubleClickDoesCheck the message becomes a plain item activation.
            if (m.Msg == WM_LBUTTONDBLCLK && CheckBoxes && !DoubleClickDoesCheck)
            {
                OnDoubleClick(System.EventArgs.Empty);
                OnItemActivate(System.EventArgs.Empty);
                return;
            }
            base.WndProc(ref m);
        }
    }
}
