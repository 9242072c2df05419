/*
 * Contracts for checking installed hardware against a method and for exposing whether method
 * filtering is switched on.
 */
namespace Peltetec.FTIR.MethodBrowser
{
    public interface IMethodFilterHandler
    {
        void GetInstalledHardware();

        bool HardwareMatchesMethod(string method);
    }

    public interface IMethodFilterPredicate
    {
        bool EnableMethodFilter { get; }
    }
}
