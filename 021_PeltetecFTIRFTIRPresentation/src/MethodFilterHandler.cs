/*
 * Decides whether a method fits the hardware that is currently installed. GetInstalledHardware
 * builds a filter from a hardware query and stores it for HardwareMatchesMethod.
 */
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.MethodBrowser;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class MethodFilterHandler : IMethodFilterHandler
    {
        private MethodFilter _mMethodFilter;

        public void GetInstalledHardware()
        {
            try
            {
                // Any exception while reading the hardware leaves no filter stored.
                _mMethodFilter = new MethodFilter(CurrentlyInstalledHardware.GetCurrentlyInstalledHardware());
            }
            catch (System.Exception)
            {
                _mMethodFilter = null;
            }
        }

        public bool HardwareMatchesMethod(string method)
        {
            // With no filter, because GetInstalledHardware was never called or failed, every
            // method is accepted.
            if (null == _mMethodFilter)
            {
                return true;
            }
            return _mMethodFilter.HardwareMatchesMethod(method);
        }
    }
}
