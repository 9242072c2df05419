/*
 * Contract that takes per-component values through a set-only indexer and yields one usable range;
 * Calculate returns the end before the start.
 */
namespace Peltetec.FTIR.ResproInterfaces
{
    public interface IUsableScanRangeCalculator
    {
        int GetStart(ScanRangeCalculatorComponent type);

        int GetEnd(ScanRangeCalculatorComponent type);

        string this[ScanRangeCalculatorComponent type] { set; }

        void Calculate(out int endWn, out int startWn);
    }
}
