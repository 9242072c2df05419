// Stands in for the Prior stage controller (PriorATXLib's StageController coclass): no hardware,
// it keeps the position of each axis and moves it by what it is told, within each axis's range.
using System;
using System.Collections.Generic;

namespace Interop.PriorATXLib
{
    public class StageController : IStageController
    {
        private const double DefaultRange = 100000.0;
        private readonly Dictionary<string, double> _position = new Dictionary<string, double>();
        private readonly Dictionary<string, double> _range = new Dictionary<string, double>();
        private bool _connected;

        public short Port { get; set; }

        public void Connect()
        {
            _connected = true;
        }

        public void MoveTo(ref object axis, ref object position)
        {
            Set(axis, Convert.ToDouble(position));
        }

        public void MoveDelta(ref object axis, ref object delta)
        {
            Set(axis, Get(axis) + Convert.ToDouble(delta));
        }

        public void ZeroXyz()
        {
            CheckConnected();
            _position.Clear();
        }

        public object get_Range(ref object axis)
        {
            double range;
            return _range.TryGetValue(Key(axis), out range) ? range : DefaultRange;
        }

        public void set_Range(ref object axis, ref object value)
        {
            _range[Key(axis)] = Convert.ToDouble(value);
        }

        object IStageController.this[object axis]
        {
            get { return Get(axis); }
        }

        private double Get(object axis)
        {
            CheckConnected();
            double value;
            return _position.TryGetValue(Key(axis), out value) ? value : 0.0;
        }

        private void Set(object axis, double value)
        {
            CheckConnected();
            double range = (double)get_Range(ref axis);
            // The stage stops at the end of its travel.
            _position[Key(axis)] = Math.Max(-range, Math.Min(range, value));
        }

        private void CheckConnected()
        {
            if (!_connected)
                throw new InvalidOperationException("The stage is not connected.");
        }

        private static string Key(object axis)
        {
            return Convert.ToString(axis).ToUpperInvariant();
        }
    }
}
