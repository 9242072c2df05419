/*
 * Lists the scan types a scan service can be set to. The members take sequential values from zero,
 * so inserting one renumbers every later member.
 */
namespace Peltetec.FTIR.ResproInterfaces
{
    public enum ScanType { Absorbance, PercentTransmittance, SingleBeam, Interferogram, Reflectance, PercentReflectance, PhotoAcoustic, Raman, KubelkaMunk, LogReflectance, nsTRS, Advanced,
        // The values the callers (013, 020, 021) use.
        kScanSingle, Single, Background, Undefined, SingleBeamReference, SingleBeamBackground, SingleBeamSample,
        DoubleSided, ElectronicResource, Reference, StandAlone, DualADCDualBeam, DualADCSingleBeam, GlobalAdvanced };
}
