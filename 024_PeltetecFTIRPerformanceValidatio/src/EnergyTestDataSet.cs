using System.Data;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// The data set that EnergyTestReport's table fillers write to; its tables are added by name
    /// by whoever fills it.
    /// </summary>
    public class EnergyTestDataSet : DataSet
    {
    }
}
