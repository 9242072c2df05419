using System;
using System.ComponentModel;
using System.Globalization;
using Interop.PriorATXLib;
using NLog;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// The microscope's motorised stage (a Prior controller). Positions are in micrometres; X runs
    /// left to right, Y back to forward and Z down to up. While the stage is not connected the
    /// position reads as zero and moves are ignored. PropertyChanged names XyzCoOrdinates after
    /// every connect and move.
    /// </summary>
    public class MicroscopeStageControl : INotifyPropertyChanged
    {
        private const string AxisX = "X";
        private const string AxisY = "Y";
        private const string AxisZ = "Z";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly object _lock = new object();
        private IStageController _stage;
        private StageCoOrdinates _savedCoOrdinates;

        public event PropertyChangedEventHandler PropertyChanged;

        public MicroscopeStageControl()
        {
            Port = 1;
            XyDelta = 1.0;
            ZDelta = 1.0;
        }

        /// <summary>The serial port the controller sits on.</summary>
        public short Port { get; set; }

        /// <summary>The step of one X or Y move, in micrometres.</summary>
        public double XyDelta { get; set; }

        /// <summary>The step of one Z move, in micrometres.</summary>
        public double ZDelta { get; set; }

        /// <summary>Sets the X/Y and the Z step together.</summary>
        public double XyzDelta
        {
            get { return XyDelta; }
            set { XyDelta = value; ZDelta = value; }
        }

        public bool IsConnected
        {
            get { lock (_lock) return _stage != null; }
        }

        public void Connect()
        {
            lock (_lock)
            {
                if (_stage != null)
                    return;
                try
                {
                    IStageController stage = new StageController();
                    stage.Port = Port;
                    stage.Connect();
                    _stage = stage;
                }
                catch (Exception e)
                {
                    Logger.Error("Unable to connect to the microscope stage: " + e.Message);
                    return;
                }
            }
            OnXyzChanged();
        }

        public void Disconnect()
        {
            lock (_lock)
                _stage = null;
        }

        public double XcoOrdinate { get { return Position(AxisX); } }
        public double YcoOrdinate { get { return Position(AxisY); } }
        public double ZcoOrdinate { get { return Position(AxisZ); } }

        /// <summary>The position as the stage displays show it; empty while not connected.</summary>
        public string XyzCoOrdinates { get { return GetXyzCoOrdinates(); } }

        public string GetXyzCoOrdinates()
        {
            lock (_lock)
            {
                if (_stage == null)
                    return string.Empty;
                return string.Format(CultureInfo.CurrentCulture, "X: {0:0.0} µm  Y: {1:0.0} µm  Z: {2:0.0} µm",
                                     XcoOrdinate, YcoOrdinate, ZcoOrdinate);
            }
        }

        public void MoveTo(double x, double y)
        {
            lock (_lock)
            {
                if (_stage == null)
                    return;
                MoveAxisTo(AxisX, x);
                MoveAxisTo(AxisY, y);
            }
            OnXyzChanged();
        }

        public void MoveDeltaLeft() { MoveDelta(AxisX, -XyDelta); }
        public void MoveDeltaRight() { MoveDelta(AxisX, XyDelta); }
        public void MoveDeltaBack() { MoveDelta(AxisY, -XyDelta); }
        public void MoveDeltaForward() { MoveDelta(AxisY, XyDelta); }
        public void MoveDeltaDown() { MoveDelta(AxisZ, -ZDelta); }
        public void MoveDeltaUp() { MoveDelta(AxisZ, ZDelta); }

        /// <summary>Makes the current position the origin of all three axes.</summary>
        public void ZeroXyz()
        {
            lock (_lock)
            {
                if (_stage == null)
                    return;
                _stage.ZeroXyz();
            }
            OnXyzChanged();
        }

        public bool AreStageCoOrdinatesSaved
        {
            get { return _savedCoOrdinates != null; }
        }

        /// <summary>Remembers the current position (only while connected).</summary>
        public void SaveStageCoOrdinates()
        {
            if (!IsConnected)
                return;
            _savedCoOrdinates = new StageCoOrdinates { X = XcoOrdinate, Y = YcoOrdinate, Z = ZcoOrdinate };
        }

        /// <summary>Drives the stage back to the remembered position.</summary>
        public void LoadStageCoOrdinates()
        {
            if (_savedCoOrdinates == null)
                return;
            lock (_lock)
            {
                if (_stage == null)
                    return;
                MoveAxisTo(AxisX, _savedCoOrdinates.X);
                MoveAxisTo(AxisY, _savedCoOrdinates.Y);
                MoveAxisTo(AxisZ, _savedCoOrdinates.Z);
            }
            OnXyzChanged();
        }

        private void MoveDelta(string axis, double delta)
        {
            lock (_lock)
            {
                if (_stage == null)
                    return;
                object a = axis;
                object d = delta;
                _stage.MoveDelta(ref a, ref d);
            }
            OnXyzChanged();
        }

        private void MoveAxisTo(string axis, double position)
        {
            object a = axis;
            object p = position;
            _stage.MoveTo(ref a, ref p);
        }

        private double Position(string axis)
        {
            lock (_lock)
                return _stage == null ? 0.0 : Convert.ToDouble(_stage[axis]);
        }

        private void OnXyzChanged()
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs("XyzCoOrdinates"));
        }
    }
}
