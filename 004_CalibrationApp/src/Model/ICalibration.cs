namespace CalibrationApp.Model
{
    /// <summary>
    /// The calibration model as the wizard's pages see it: where the captures go and where their
    /// intensities are handed on.
    /// </summary>
    public interface ICalibration
    {
        string VisImageFileName { get; }

        string IRImageFileName { get; }

        int[] VisIntensityData { get; set; }

        int[] IrIntensityData { get; set; }
    }
}
