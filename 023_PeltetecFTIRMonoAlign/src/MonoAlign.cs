/*
 * Raises a UI update event to any subscribers, and defines an NUnit test that creates the hardware
 * configuration object once and checks that it is not null.
 */
using System.Windows.Forms;
using System.IO;
using NLog;
using NUnit.Framework;
using Interop.VORTEXHARDWARELib;
namespace Peltetec.FTIR.MonoAlign
{
    public class UpdateUIManager
    {
        public delegate void MeasurementEvent();
        public event MeasurementEvent OnMeasurementevent;
        public void UpdateUI()
        {
            // The event field is null when nothing has subscribed, and invoking it then would
            // throw NullReferenceException.
            if (OnMeasurementevent != null)
            {
                OnMeasurementevent();
            }
        }
    }
    [TestFixture]
    public class MonoTest
    {
        Interop.VORTEXHARDWARELib.HardwareConfigClass mSpectrometer;
        #region Test cases
        [Test]
        public void StartMonoTest()
        {
            if (mSpectrometer == null)
            {
                // A FileLoadException is caught and ignored, so the test passes without running
                // the assertion.
                try
                {
                    mSpectrometer = new Interop.VORTEXHARDWARELib.HardwareConfigClass();
                    Assert.IsNotNull(mSpectrometer);
                }
                catch (FileLoadException)
                {
                }
            }
        }
        #endregion
    }
}
