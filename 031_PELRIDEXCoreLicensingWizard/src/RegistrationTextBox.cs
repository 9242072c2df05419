/*
 * Turns paste into an event: WM_PASTE is not passed to the base TextBox, so nothing is inserted,
 * and PasteOccurred subscribers get the clipboard text instead.
 */
using System.Windows.Forms;

namespace PELRIDEX.Core.Licensing.Wizard
{
	public class RegistrationTextBox : TextBox
	{
		public event ClipboardPasteOccurred PasteOccurred;
		
		private const int WM_PASTE = 0x0302;
		private const int WM_CONTEXTMENU = 0x007B;

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				case WM_PASTE:
					if (PasteOccurred != null)
					{
						PasteOccurred(this, Clipboard.GetText());
					}
					break;

				default:
					base.WndProc(ref m);
					break;
			}
		}
	}
	
}
