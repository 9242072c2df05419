namespace PELRIDEX.Core.Licensing.Wizard
{
	/// <summary>Raised by a RegistrationTextBox with the clipboard text instead of pasting it.</summary>
	public delegate void ClipboardPasteOccurred(RegistrationTextBox textBox, string text);
}
