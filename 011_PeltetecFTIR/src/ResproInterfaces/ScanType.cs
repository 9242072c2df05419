namespace Peltetec.FTIR.ResproInterfaces
{
    /// <summary>
    /// Values are numbered from zero in declaration order. Inserting a member shifts every later
    /// value.
    /// </summary>
    public enum ScanType { Absorbance, PercentTransmittance, SingleBeam, Interferogram, Reflectance, PercentReflectance, PhotoAcoustic, Raman, KubelkaMunk, LogReflectance, nsTRS, Advanced };
}
