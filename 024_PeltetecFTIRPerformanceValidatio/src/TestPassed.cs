/*
 * Wraps a bool so pass/fail results convert implicitly to and from bool and print as the Pass or
 * Fail resource text. A default instance holds false, so an unset result converts to false and
 * prints as a fail.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public struct TestPassed
    {
        private bool _data;

        // Constructor.
        public TestPassed(bool value)
        {
            _data = value;
        }
        
        public override string ToString()
        {
            if (_data)
                return PerformanceValidationTest.Properties.Resources._Pass;
            else
                return PerformanceValidationTest.Properties.Resources._Fail;
        }

        // Define the cast operator
        public static implicit operator TestPassed(bool value)
        {
            return new TestPassed(value);
        }

        public static implicit operator bool(TestPassed value)
        {
            return value._data;
        }
    }
}
