namespace CalibrationApp.ViewModel
{
    /// <summary>
    /// Scan type codes passed to Microscope600.Scan.
    /// </summary>
    public static class UmaScantype
    {
        public const short UmaScantypeScan = 0;
        public const short UmaScantypeBackground = 1;
        public const short UmaScantypeSetup = 2;
        public const short UmaScantypeStopScan = 3;
    }
}
