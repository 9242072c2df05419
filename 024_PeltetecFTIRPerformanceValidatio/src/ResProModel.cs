using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Model marks compared with TalkToRespro.GetModel(): the models after itr (the Vortex) have
    /// the polystyrene flipper.
    /// </summary>
    public static class ResProModel
    {
        public const FTIRConsts.InstrumentType itr = FTIRConsts.InstrumentType.obe5;
    }
}
