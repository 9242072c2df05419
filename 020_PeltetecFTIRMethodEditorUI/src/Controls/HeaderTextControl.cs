/*
 * Draws a page heading itself in OnPaint: bold 10-point text at a fixed offset and, when
 * ShowUnderline is set, a line across the bottom. Both setters repaint at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Peltetec.FTIR.MethodEditorUI
{
    /// <summary>
    /// The heading drawn at the top of each Method Editor page: bold text with an optional line under it.
    /// </summary>
    public class HeaderTextControl : UserControl
    {
        private string _headerText = "";
        private bool _showUnderline;

        public HeaderTextControl()
        {
            // ResizeRedraw repaints the whole control on resize, so the underline spans the new
            // width; SupportsTransparentBackColor lets BackColor be Transparent.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            Font = new Font(SystemFonts.DefaultFont.FontFamily, 10f, FontStyle.Bold);
            Height = 29;
        }

        public string headerText
        {
            get { return _headerText; }
            set
            {
                // Null is stored as an empty string, so OnPaint always has text to draw.
                _headerText = value ?? "";
                Invalidate();
            }
        }

        public bool ShowUnderline
        {
            get { return _showUnderline; }
            set
            {
                _showUnderline = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, _headerText, Font, new Point(2, 4), ForeColor);
            if (_showUnderline)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 2, Width, Height - 2);
            }
        }
    }
}
