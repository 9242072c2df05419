/*
 * Gives implementers a write-only string-to-string dictionary property named RepeatMethod.
 */
using System.Collections.Generic;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public interface IAggregatableTest
    {
        Dictionary<string, string> RepeatMethod { set; }
    }
}
