/*
 * Wraps a nullable double so that a result can be assigned from a plain double, and so that
 * comparisons go through the implicit double? conversion, where a missing value makes any lifted
 * comparison false.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    // A measured value that may be missing; a missing value is shown as "###" in reports.
    public struct TestDouble
    {
        private double? _data;

        private TestDouble(double value)
        {
            _data = value;
        }

        public static implicit operator TestDouble(double value)
        {
            return new TestDouble(value);
        }

        public static implicit operator double?(TestDouble value)
        {
            return value._data;
        }

        /// <summary>
        /// Returns 0.0 when the value is missing, so callers need HasValue to tell a missing value
        /// from a real zero.
        /// </summary>
        public double Value
        {
            get
            {
                double? data = _data;
                if (!data.HasValue)
                {
                    return 0.0;
                }
                return data.GetValueOrDefault();
            }
        }

        public bool HasValue { get { return _data.HasValue; } }

        /// <summary>
        /// The format string goes to double.ToString and follows the current culture, so "F1" turns
        /// 12.345 into "12.3".
        /// </summary>
        public string ToString(string format)
        {
            if (_data.HasValue)
            {
                return _data.Value.ToString(format);
            }
            return "###";
        }

        public override string ToString()
        {
            if (_data.HasValue)
            {
                return _data.Value.ToString();
            }
            return "###";
        }
    }
}
