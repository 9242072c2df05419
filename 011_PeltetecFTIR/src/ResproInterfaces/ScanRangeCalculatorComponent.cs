/*
 * Names the five components that key the usable scan range calculator.
 */
namespace Peltetec.FTIR.ResproInterfaces
{
    public enum ScanRangeCalculatorComponent { BeamSplitter, Detector, SampleCompartmentAccessory, Source, Udr }
}
