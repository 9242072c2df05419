/*
 * Fixed collection and configuration values whose names and types match settings on the collect,
 * configure and multi-scan views. Because they are const, each value is compiled into every
 * assembly that uses it, so a change requires those assemblies to be rebuilt.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public static class ImagingFixedParameters
    {
        public const string FilterChoice = "NONE";
        public const string Sensitivity = "1";
        public const bool Symmetric = false;
        public const double InitialDelay = 0;
        public const string SignalPath = "AUTO";
        public const bool TriggeredIn = false;
        public const bool TriggeredOut = false;
        public const string DetectorSelected = "GND";
        public const bool PassThrough = false;
        public const string MicroscopeDetector = "Detector 1";
        public const bool AutoCaptureImage = false;
    }
}
