/*
 * Wraps a licensing object from WinIRPro so the rest of the program can ask which instrument model
 * and optional features a serial number unlocks. A serial is either passed in and validated by
 * that object, or, with the parameterless constructor, read from the User value of a machine-wide
 * registry key named after this assembly's version. Both the licensing object and the current
 * serial are static, so every VerifyUser instance shares them and the latest construction wins.
 * The feature flags, InstrumentName and GetDefaultMethodName all query that shared object, and
 * FTIRConsts supplies the model names InstrumentName returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using NLog;
using WinIRPro;

namespace VerifyUserWrapper
{
    public interface IVerifyUser
    {
        string GetDefaultMethodName();
    }

    public class VerifyUser : IVerifyUser
    {
        /// <summary>
        /// Starts the licensing object first, then loads a serial only if none is held yet; once
        /// any instance has set one, later parameterless constructions reuse it without touching
        /// the registry.
        /// </summary>
        public VerifyUser()
        {
            StartRespro();
            if (GenUserId != "") return;

            string keyName;
            try
            {
                // The key name ends in major.minor.000 taken from this assembly's file version, so
                // version 5.2 gives a key ending 5.2.000; the minor part is not padded, so 5.10
                // gives 5.10.000.
                var asm = Assembly.GetExecutingAssembly();
                var fvi = FileVersionInfo.GetVersionInfo(asm.Location);
                keyName = "SOFTWARE\\Elviro FTIR Software\\" + fvi.FileMajorPart + "." +
                          fvi.FileMinorPart + ".000";
            }
            catch (FileNotFoundException fnf)
            {
                // When the file version cannot be read, the 5.0.000 key is used instead.
                Logger.ErrorException("Could not find UserVerification.dll", fnf);
                keyName = "SOFTWARE\\Elviro FTIR Software\\5.0.000";
            }

            RegistryKey key;
            try
            {
                // OpenSubKey returns null when the key is absent; that case raises no error here
                // and leaves the serial empty.
                key = Registry.LocalMachine.OpenSubKey(keyName);
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Could not open " + keyName, ex);
                throw;
            }
            try
            {
                // The value goes straight into the field rather than through the validating
                // GenUserId setter. A missing User value makes the field null, and a non-string
                // value throws InvalidCastException, which is logged and rethrown.
                if (key != null)
                    _genUserId = (string) key.GetValue("User");
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Could not open " + keyName, ex);
                throw;
            }
        }

        /// <summary>
        /// Creates the shared licensing object once, and later calls reuse it. A creation failure
        /// is logged as fatal and rethrown, so no VerifyUser can be built without it.
        /// </summary>
        private static void StartRespro()
        {
            try
            {
                if (_respro == null) _respro = new BCApplicationClass();
            }
            catch (Exception ex)
            {
                Logger.FatalException("Uable to start Respro", ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike the parameterless constructor, this always replaces the shared serial, and it
        /// throws ArgumentException if the licensing object rejects it.
        /// </summary>
        public VerifyUser(string newId)
        {
            StartRespro();
            GenUserId = newId;
        }

        /// <summary>
        /// Checks model flags in a fixed order and returns the constant for the first that is true,
        /// so if two flags were both set the earlier one wins. A serial matching none of them is
        /// logged and raises NotImplementedException rather than returning null.
        /// </summary>
        public string InstrumentName
        {
            get
            {
                if (Is40) return FTIRConsts.InstrumentType_FTS40;
                if (Is60) return FTIRConsts.InstrumentType_FTS60;
                if (IsFTS175) return FTIRConsts.InstrumentType_FTS175;
                if (IsFTS375) return FTIRConsts.InstrumentType_FTS375;
                if (IsFTS575) return FTIRConsts.InstrumentType_FTS575;
                if (IsFTS800) return FTIRConsts.InstrumentType_Sci800;
                if (IsFTS1000) return FTIRConsts.InstrumentType_Sci1000;
                if (IsFTS2000) return FTIRConsts.InstrumentType_Sci2000;
                if (Is3000) return FTIRConsts.InstrumentType_Exc3000;
                if (Is3100) return FTIRConsts.InstrumentType_Exc3100;
                if (Is3500) return FTIRConsts.InstrumentType_Exc3500;
                if (Is3600) return FTIRConsts.InstrumentType_Exc3600;
                if (Is4000) return FTIRConsts.InstrumentType_Exc4000;
                if (Is4100) return FTIRConsts.InstrumentType_Exc4100;
                if (Is6000) return FTIRConsts.InstrumentType_FTS6000;
                if (Is6000e) return FTIRConsts.InstrumentType_FTS6000e;
                if (Is7000) return FTIRConsts.InstrumentType_FTS7000;
                if (Is7000e) return FTIRConsts.InstrumentType_FTS7000e;
                if (Is640) return FTIRConsts.InstrumentType_640;
                if (Is660) return FTIRConsts.InstrumentType_660;
                if (Is670) return FTIRConsts.InstrumentType_670;
                if (Is680) return FTIRConsts.InstrumentType_680;
                var badInstrumentType = GenUserId + " does not correspont to a known instrument type.";
                Logger.Fatal(badInstrumentType);
                throw new NotImplementedException(badInstrumentType);
            }
        }

        /// <summary>
        /// IsSerialNumberValid must return nonzero for the value to be kept; zero logs the value
        /// and throws, leaving the previous serial in place. If the licensing object does not exist
        /// yet, the assignment is silently skipped; both constructors call StartRespro first, so
        /// the object exists by then.
        /// </summary>
        private static string GenUserId
        {
            get { return _genUserId; }
            set
            {
                if (_respro == null) return;
                if (_respro.IsSerialNumberValid(value) != 0)
                {
                    _genUserId = value;
                    return;
                }
                Logger.Error("Invalid key - " + value);
                throw new ArgumentException("Invalid GenUserID number - " + value);
            }
        }
        [DllImport("UserVerification.dll", EntryPoint = "IsAutoSampler")]
        private static extern bool _IsAutoSampler();

        /// <summary>
        /// Each flag asks the licensing object and counts only -1 as true, the COM convention for a
        /// true boolean; 0, 1 or any other value reads as false. Exceptions from the object reach
        /// the caller.
        /// </summary>
        public bool IsSwordSeries { get { return _respro.IsSwordSeries == -1; } }
        public bool IsICS { get { return _respro.IsICS == -1; } }
        public bool IsResolutions { get { return _respro.IsResolutions == -1; } }
        public bool IsPro { get { return _respro.IsPro == -1; } }
        public bool IsFixedAperture { get { return _respro.IsFixedAperture == -1; } }
        public bool IsDessicated { get { return _respro.IsDessicated == -1; } }
        public bool Is40 { get { return _respro.Is40 == -1; } }
        public bool Is60 { get { return _respro.Is60 == -1; } }
        public bool IsFTS800 { get { return _respro.IsFTS800 == -1; } }
        public bool IsFTS1000 { get { return _respro.IsFTS1000 == -1; } }
        public bool IsFTS2000 { get { return _respro.IsFTS2000 == -1; } }
        public bool IsPharmalyzer { get { return _respro.IsPharmalyzer == -1; } }
        public bool Is3000 { get { return _respro.Is3000 == -1; } }
        public bool Is3100 { get { return _respro.Is3100 == -1; } }
        public bool Is3500 { get { return _respro.Is3500 == -1; } }
        public bool Is3600 { get { return _respro.Is3600 == -1; } }
        public bool Is4100 { get { return _respro.Is4100 == -1; } }
        public bool IsDispersiveRaman { get { return _respro.IsDispersiveRaman == -1; } }
        public bool IsExcalibur { get { return _respro.IsExcalibur == -1; } }
        public bool Is4000 { get { return _respro.Is4000 == -1; } }
        public bool IsDemoVersion { get { return _respro.IsDemoVersion == -1; } }
        public bool Is6000 { get { return _respro.Is6000 == -1; } }
        public bool Is6000e { get { return _respro.Is6000e == -1; } }
        public bool Is7000 { get { return _respro.Is7000 == -1; } }
        public bool Is7000e { get { return _respro.Is7000e == -1; } }
        public bool IsFTIRSpectrometer { get { return _respro.IsFTIRSpectrometer == -1; } }
        public bool IsCentury { get { return _respro.IsCentury == -1; } }
        public bool IsFTS175 { get { return _respro.IsFTS175 == -1; } }
        public bool IsFTS375 { get { return _respro.IsFTS375 == -1; } }
        public bool IsFTS575 { get { return _respro.IsFTS575 == -1; } }
        public bool Is640 { get { return _respro.Is640 == -1; } }
        public bool Is660 { get { return _respro.Is660 == -1; } }
        public bool Is670 { get { return _respro.Is670 == -1; } }
        public bool Is680 { get { return _respro.Is680 == -1; } }
        /// <summary>
        /// Unlike the other flags, a failure here is logged and treated as false, so
        /// GetDefaultMethodName falls through to its other checks instead of throwing.
        /// </summary>
        public bool IsVortex
        {
            get
            {
                try
                {
                    return _respro.IsVortex == -1;
                }
                catch (Exception ex)
                {
                    Logger.FatalException("is vortex failed:", ex);
                    return false;
                }
            }
        }
        public bool IsWorkstation { get { return _respro.IsWorkstation == -1; } }
        public bool IsEasyId { get { return _respro.IsEasyID == -1; } }
        public bool IsOilAnalyzer { get { return _respro.IsOilAnalyzer == -1; } }
        public bool IsJavelin { get { return _respro.IsJavelin == -1; } }
        public bool IsLancer { get { return _respro.IsLancer == -1; } }
        public bool IsMosaic { get { return _respro.IsMosaic == -1; } }
        public bool IsStingrayStepScan { get { return _respro.IsStingrayStepScan == -1; } }
        public bool IsStingrayRapidScan { get { return _respro.IsStingrayRapidScan == -1; } }
        public bool IsStingrayKinetics { get { return _respro.IsStingrayKinetics == -1; } }
        public bool IsM400 { get { return _respro.IsM400 == -1; } }
        public bool IsM500 { get { return _respro.IsM500 == -1; } }
        public bool IsM600 { get { return _respro.IsM600 == -1; } }
        public bool IsAutoSampler { get { return _respro.IsAutoSampler == -1;} }
        public bool IsOMSStage { get { return _respro.IsOMSStage == -1; } }
        public bool IsPriorStage { get { return _respro.IsPriorStage == -1; } }
        public bool IsVidWinImageCapture { get { return _respro.IsVidWinImageCapture == -1; } }
        public bool IsSoftwareUpgrade { get { return _respro.IsSoftwareUpgrade == -1; } }
        public bool IsOQ { get { return _respro.IsOQ == -1; } }
        public bool IsStage { get { return _respro.IsStage == -1; } }
        public bool IsImageCapture { get { return _respro.IsImageCapture == -1; } }
        public bool IsScripting { get { return _respro.IsScripting == -1; } }
        public bool IsDSP1 {get { return _respro.IsDSP1 == -1; } }
        public bool IsDSP2 {get { return _respro.IsDSP2 == -1; } }
        public bool IsDSP3 {get { return _respro.IsDSP3 == -1; } }
        public bool IsSimple {get { return _respro.IsSimple == -1; } }
        public bool IsFTRaman {get { return _respro.IsFTRaman == -1; } }
        public bool IsGalacticPartialLeastSquares { get { return _respro.IsGalacticPartialLeastSquares == -1; } }

        // extra user functions
        public string GetDefaultMethodName()
        {
            // The first match wins, so a serial that is both Vortex and Sword series gets the
            // Agilent600 file. When nothing matches, an error is logged and the same Agilent600
            // file is returned, so an unknown model still gets a file name.
            if (IsVortex) return "Default Method Agilent600.clm";
            if (IsFTS800 || IsFTS1000 || IsFTS2000) return "Default Method Scimitar.clm";
            if (IsSwordSeries) return "Default Method Excalibur.clm";
            if (Is7000 || Is7000e) return "Default Method FTS7000.clm";
            Logger.Error("Don't know which default method to load - using 600 series");
            return "Default Method Agilent600.clm";
        }

        /// <summary>
        /// True when any one of the four 600-range model flags is set, so up to four queries reach
        /// the licensing object.
        /// </summary>
        public bool Is600Series { get { return Is640 || Is660 || Is670 || Is680; } }
        
        /// <summary>
        /// Shared by all instances and created on first use by StartRespro.
        /// </summary>
        private static BCApplicationClass _respro;
        private static readonly Logger Logger = LogManager.GetLogger("MethodEditor");
        /// <summary>
        /// Starts empty so the parameterless constructor knows to read the registry; a non-empty
        /// value, or null, makes it skip that step.
        /// </summary>
        private static string _genUserId = "";
    }

    /// <summary>
    /// Model names returned by InstrumentName, one per model flag it checks. The 640 to 680 entries
    /// do not carry the model number, so code matching InstrumentName needs these constants rather
    /// than names built from the model.
    /// </summary>
    public static class FTIRConsts
    {
        public const string InstrumentType_FTS40 = "FTS40";
        public const string InstrumentType_FTS60 = "FTS60";
        public const string InstrumentType_FTS175 = "FTS175";
        public const string InstrumentType_FTS375 = "FTS375";
        public const string InstrumentType_FTS575 = "FTS575";
        public const string InstrumentType_Sci800 = "Sci800";
        public const string InstrumentType_Sci1000 = "Sci1000";
        public const string InstrumentType_Sci2000 = "Sci2000";
        public const string InstrumentType_Exc3000 = "Exc3000";
        public const string InstrumentType_Exc3100 = "Exc3100";
        public const string InstrumentType_Exc3500 = "Exc3500";
        public const string InstrumentType_Exc3600 = "Exc3600";
        public const string InstrumentType_Exc4000 = "Exc4000";
        public const string InstrumentType_Exc4100 = "Exc4100";
        public const string InstrumentType_FTS6000 = "FTS6000";
        public const string InstrumentType_FTS6000e = "FTS6000e";
        public const string InstrumentType_FTS7000 = "FTS7000";
        public const string InstrumentType_FTS7000e = "FTS7000e";
        public const string InstrumentType_640 = "MidRange1";
        public const string InstrumentType_660 = "MidRange2";
        public const string InstrumentType_670 = "HighEnd1";
        public const string InstrumentType_680 = "HighEnd2";
    }
}
