/*
 * Defines the value types for one Vis-IR calibration record and for the optics setup it belongs
 * to, plus the contract for storing and retrieving records keyed by that setup. CalibrationData in
 * this document implements the contract. It matches stored entries by comparing the exact text of
 * the eight optics strings, and reads the stored numbers into the thirteen doubles of the
 * calibration record.
 */
using System.Text;

namespace Agilent.Ftir.Imaging.CommonInfrastructure
{
    /// <summary>
    /// This is a plain value type, so copies are independent and a default instance has every field
    /// at 0.0. That all-zero instance is also what CalibrationData returns when no stored entry
    /// matches the requested optics.
    /// </summary>
    public struct VisIrCalibrationData 
    {
        #region Members
        public double OriginX;
        public double OriginY;
        public double RotationAngle;
        public double LengthX;
        public double LengthY;
        public double VisStageHorizontalAlignmentSize;
        public double VisStageHorizontalAlignmentOffset;
        public double VisStageVerticalAlignmentSize;
        public double VisStageVerticalAlignmentOffset;
        public double IrStageHorizontalAlignmentSize;
        public double IrStageHorizontalAlignmentOffset;
        public double IrStageVerticalAlignmentSize;
        public double IrStageVerticalAlignmentOffset;
        #endregion
        /// <summary>
        /// ToString override
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbout = new StringBuilder();
            // Each value is printed with six decimals under the current culture, one item per line
            // ending in a bare newline; for example, an OriginX of 1.5 prints as 1.500000.
            sbout.AppendFormat("Origin: X={0:F06}, Y={1:F06}\n", OriginX, OriginY);
            sbout.AppendFormat("Length: X={0:F06}, Y={1:F06}\n", LengthX, LengthY);
            sbout.AppendFormat("Rotation Angle={0:F06}\n", RotationAngle);
            sbout.AppendFormat("Stage Calibration Data:\n");
            sbout.AppendFormat("Vis Horiz. Alignment: Size={0:F06}, Offset={1:F06}\n", VisStageHorizontalAlignmentSize, VisStageHorizontalAlignmentOffset);
            sbout.AppendFormat("Vis Vert. Alignment: Size={0:F06}, Offset={1:F06}\n", VisStageVerticalAlignmentSize, VisStageVerticalAlignmentOffset);
            sbout.AppendFormat("IR Horiz. Alignment: Size={0:F06}, Offset={1:F06}\n", IrStageHorizontalAlignmentSize, IrStageHorizontalAlignmentOffset);
            sbout.AppendFormat("IR Vert. Alignment: Size={0:F06}, Offset={1:F06}\n", IrStageVerticalAlignmentSize, IrStageVerticalAlignmentOffset);
            return sbout.ToString();
        }
    }

    /// <summary>
    /// All eight settings are kept as text, and stored entries are matched against them as exact
    /// strings. So "10" and "10.0", or null and an empty string, count as different optics.
    /// </summary>
    public struct VisIrCalibrationOptics
    {
        #region Members
        public string VisibleObjective;
        public string IRObjective;
        public string Mode;
        public string HighMagnification;
        public string FPA;
        public string IRFov;
        public string IRPixelSize;
        public string VisPixelSize;
        #endregion
        /// <summary>
        /// ToString override
        /// </summary>
        public override string ToString()
        {
            // Labels are padded so the values line up in one column, and a null field prints as
            // nothing after the equals sign.
            StringBuilder sbout = new StringBuilder();
            sbout.AppendFormat("Visible Objective =  {0}\n", VisibleObjective);
            sbout.AppendFormat("Ir Objective =       {0}\n", IRObjective);
            sbout.AppendFormat("Mode =               {0}\n", Mode);
            sbout.AppendFormat("High Magnification = {0}\n", HighMagnification);
            sbout.AppendFormat("FPA =                {0}\n", FPA);
            sbout.AppendFormat("IR FOV =             {0}\n", IRFov);
            sbout.AppendFormat("IR Pixel Size =      {0}\n", IRPixelSize);
            sbout.AppendFormat("Vis Pixel Size =     {0}\n", VisPixelSize);
            return sbout.ToString();
        }
    }

    /// <summary>
    /// Optics settings are stored on their own, and each calibration record is stored together with
    /// the optics it was taken under. The boolean results of the writes report whether the document
    /// was available for the change, while the implementation in this document reports read
    /// failures by throwing.
    /// </summary>
    public interface ICalibrationData
    {
        bool WriteCalibrationOptics(VisIrCalibrationOptics optics);

        VisIrCalibrationOptics ReadCalibrationOptics();

        /// <summary>
        /// In the implementation shown, this replaces a stored record whose optics match, or
        /// appends a new one when none does.
        /// </summary>
        bool WriteCalibration(VisIrCalibrationData caldata, VisIrCalibrationOptics optics);

        /// <summary>
        /// In the implementation shown, this returns a record with every field at 0.0 when no
        /// stored entry matches the given optics.
        /// </summary>
        VisIrCalibrationData ReadCalibration(VisIrCalibrationOptics optics);
        bool IsOpticsExists(VisIrCalibrationOptics optics);
    }
}
