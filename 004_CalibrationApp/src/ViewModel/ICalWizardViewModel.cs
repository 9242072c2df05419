using System;

namespace CalibrationApp.ViewModel
{
    /// <summary>
    /// The wizard as its pages see it: they follow its page changes.
    /// </summary>
    public interface ICalWizardViewModel
    {
        event EventHandler PageChanged;
    }
}
