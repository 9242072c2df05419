using System;
using System.Windows.Forms;
using NLog;
using Peltetec.FTIR.FTIRPresentation.Properties;

namespace Peltetec.FTIR.FTIRPresentation
{
  /// <summary>
  /// Wraps the microscope COM object; if creation fails in the constructor, the object stays null
  /// and every setter does nothing.
  /// </summary>
  public class Uma600Control
  {
    /// <summary>
    /// Values written to TR_Mode and IRArrayZoom as Int16; the getters compare the raw property
    /// against these same numbers.
    /// </summary>
    private const int Uma600IRModeXmit = 0;
    private const int Uma600IRModeReflect = 1;
    private const int Uma600IRArrayZoomNormal = 0;
    private const int Uma600IRArrayZoomZoomed = 1;
    private interop.garreno.Microscope600 _garreno;

    static readonly Logger Logger = LogManager.GetLogger("VisibleImagePresenter");

    public Uma600Control()
    {
      MakeMicroscopeObject();
    }

    public interop.garreno.Microscope600 Garreno
    {
      get { return _garreno; }
    }

    public Boolean IsCreated()
    {
      return (_garreno != null);
    }

    /// <summary>
    /// Specify the users selection for microscope mode and magnification
    /// </summary>
    /// <param name="mode">Mode of microscope</param>
    /// <param name="highMagnification">High magnification mode to use</param>
    public void SetupMicroscope(String mode, String highMagnification)
    {
      SetMicroScopeMode(mode);
      SetMicroScopeHighMagnification(highMagnification);
    }

    /// <summary>
    /// Specify the users selection for microscope mode and magnification
    /// </summary>
    /// <param name="mode">Mode of microscope</param>
    /// <param name="highMagnification">High magnification mode to use</param>
    public void SetupMicroscope(MicroscopeMode mode, Boolean highMagnification)
    {
      SetMicroScopeMode(mode);
      SetMicroScopeHighMagnification(highMagnification);
    }

    public void SetupMicroscope(MicroscopeMode mode, HighMagMode highMagnification)
    {
      SetMicroScopeMode(mode);
      SetMicroScopeHighMagnification(highMagnification);
    }

    /// <summary>
    /// Set the microscope mode of operation
    /// </summary>
    /// <param name="mode">Microscope mode</param>
    public void SetMicroScopeMode(String mode)
    {
      try
      {
        // When the driver was not created, the call is silently skipped rather than reported.
        if (_garreno != null)
          _garreno.TR_Mode = mode.Equals(Resources.OpticsModeTransmission, StringComparison.OrdinalIgnoreCase) ?
                (Int16) Uma600IRModeXmit : (Int16) Uma600IRModeReflect;
      }
      catch (Exception ex)
      {
        // Driver errors are logged and swallowed, so callers cannot tell whether the mode was
        // applied.
        Logger.FatalException("Uma600Control.SetMicroscopeMode(string) failed", ex);
      }
    }

    public void SetMicroScopeMode(MicroscopeMode mode)
    {
      try
      {
        if (_garreno != null)
          _garreno.TR_Mode = mode == MicroscopeMode.Transmission ?
                  (Int16) Uma600IRModeXmit :
                  (Int16) Uma600IRModeReflect;
      }
      catch (Exception ex)
      {
        Logger.FatalException("Uma600Control.SetMicroscopeMode(MicroscopeMode) failed", ex);
      }
    }

    /// <summary>
    /// Get the microscope mode of operation
    /// </summary>
    /// <returns>MicroscopeMode as string</returns>
    public String GetMicroScopeModeString()
    {
      // Any TR_Mode value other than reflection, not only zero, is reported as transmission.
      if (_garreno.TR_Mode != Uma600IRModeReflect)
      {
        return Resources.OpticsModeTransmission;
      }
      return Resources.OpticsModeReflection;
    }

    /// <summary>
    /// Get the microscope mode of operation
    /// </summary>
    /// <returns>MicroscopeMode</returns>
    public MicroscopeMode GetMicroscopeMode()
    {
      if (_garreno.TR_Mode != Uma600IRModeReflect)
        return MicroscopeMode.Transmission;
      else
        return MicroscopeMode.Reflection;
    }

    /// <summary>
    /// Specify the users selection for microscope magnification
    /// </summary>
    /// <param name="mode">Users selection for microscope magnification</param>
    public void SetMicroScopeHighMagnification(String mode)
    {
      // Case-insensitive match; any text other than the high magnification "on" resource, such as
      // "off" or an unknown value, turns zoom off.
      SetMicroScopeHighMagnification(mode.Equals(Resources.HiMagOn, StringComparison.OrdinalIgnoreCase));
    }

    public void SetMicroScopeHighMagnification(HighMagMode hiMagMode)
    {
      SetMicroScopeHighMagnification(hiMagMode == HighMagMode.HighMagOn);
    }

    public void SetMicroScopeHighMagnification(Boolean hiMag)
    {
      try
      {
        if (_garreno != null)
          _garreno.IRArrayZoom = hiMag ? (Int16) Uma600IRArrayZoomZoomed : (Int16) Uma600IRArrayZoomNormal;
      }
      catch (Exception ex)
      {
        Logger.FatalException("Uma600Control.SetMicroScopeHighMagnification(bool) failed", ex);
      }
    }


    /// <summary>
    /// Get the microscope magnification of operation
    /// </summary>
    /// <returns>Microscope magnification</returns>
    public String GetMicroscopeHighMagnificationString()
    {
      if (!IsMicroscopeInHighMagnificationMode())
        return Resources.HiMagOff;
      return Resources.HiMagOn;
    }

    public HighMagMode GetMicroscopeHighMagnification()
    {
      if (!IsMicroscopeInHighMagnificationMode())
        return HighMagMode.HiMagOff;
      return HighMagMode.HighMagOn;
    }

    public Boolean IsMicroscopeInHighMagnificationMode()
    {
      // Only the exact zoomed value counts as high magnification; any other value reads as off.
      return (_garreno.IRArrayZoom == Uma600IRArrayZoomZoomed);
    }

    /// <summary>
    /// Send a stop scan command to the GARRENO
    /// </summary>
    public void StopScan()
    {
      SetMicroscopeScanningMode(MicroscopeScanningMode.StopScan);
    }

    /// <summary>
    /// Intialize the GARRENO
    /// </summary>
    public void Initialize()
    {
      _garreno.Initialize();
    }

    /// <summary>
    /// Set the scanning mode to done, background or scanning
    /// </summary>
    /// <param name="mode">Scanning  mode</param>
    private void SetMicroscopeScanningMode(MicroscopeScanningMode mode)
    {
      // Scan codes passed to the driver are 2 for setup, 1 for background and 0 for a normal scan.
      if (_garreno != null)
      {
        switch (mode)
        {
          case MicroscopeScanningMode.StopScan:
            _garreno.StopScan();
            break;

          case MicroscopeScanningMode.SetupScan:
            _garreno.Scan(2);
            break;

          case MicroscopeScanningMode.Background:
            _garreno.Scan(1);
            break;

          case MicroscopeScanningMode.Scan:
            _garreno.Scan(0);
            break;

          // Unrecognised modes fall back to stopping the scan.
          default:
            _garreno.StopScan();
            break;
        }
      }
    }

    /// <summary>
    /// Make microscope object and initialize it
    /// </summary>
    private void MakeMicroscopeObject()
    {
      try
      {
        // The driver object is created at most once per control.
        if (_garreno == null)
        {
          // With "as", an object of another type yields null, and the Initialize call below then
          // throws into the catch block.
          _garreno = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("7831F4B3-87E7-11D4-ACB7-00105A99DD20")))
                    as interop.garreno.Microscope600;
          _garreno.Initialize();
        }
      }
      catch (Exception ex)
      {
        // Clears a partly created object so that IsCreated reports false after either a creation
        // or an initialization failure.
        _garreno = null;
        Logger.ErrorException(Resources.VisibleImagePresenter_Err_UnableToCreateGarreno, ex);
        // Shows a modal error box, so the constructor blocks until the user dismisses it.
        MessageBox.Show(Resources.VisibleImagePresenter_Err_UnableToCreateGarreno,
                        Resources.ImagingMethodEditorTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

  }
}
