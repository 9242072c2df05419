namespace Peltetec.FTIR.Common
{
    /// <summary>
    /// The camera values copied between the Winnov Videum registry keys (ResproWinovConfiguration
    /// here, the calibration wizard in 004).
    /// </summary>
    public class WinovConfiguration
    {
        #region Properties
        public int Compression { get; set; }
        public int Grayscale { get; set; }
        public int Height { get; set; }
        public int HFlip { get; set; }
        public int MicrosoftYuy2 { get; set; }
        public int Quality { get; set; }
        public int Source { get; set; }
        public int VFlip { get; set; }
        public int Width { get; set; }
        #endregion Properties
    }
}
