/*
 * Gives the user a pad of six buttons that move a MicroscopeStageControl, and shows the stage's
 * reported co-ordinates beneath it. Each button's move is a closure kept in its Tag: a click runs
 * it once, and while the left mouse button stays down a timer runs the focused button's closure
 * again. Configure must supply the stage first; until then, or while the stage is not connected,
 * presses do nothing. Co-ordinate updates that arrive off the UI thread are passed back to it
 * before the label changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// The stage jog pad of the visible-image page: forward/back/left/right move in X and Y, up/down
    /// in Z, each by the step chosen with SetStageSensitivity; a held button repeats.
    /// </summary>
    public class MicroscopeStageControlView : UserControl
    {
        private MicroscopeStageControl _stageControl;
        /// <summary>
        /// Step sizes put into XyzDelta before each move; X/Y and Z keep separate values, which
        /// change only through SetStageSensitivity.
        /// </summary>
        private double _xySensitivity = 10;
        private double _zSensitivity = 1;
        private readonly Panel _pad = new Panel { Size = new Size(132, 168) };
        /// <summary>
        /// The buttons sit on a 44-pixel grid: the four arrows form a cross in the top three rows,
        /// and Z+ and Z- share the fourth row at either side.
        /// </summary>
        private readonly Button _forward = NewButton("\u25B2", 44, 0);
        private readonly Button _left = NewButton("\u25C4", 0, 44);
        private readonly Button _right = NewButton("\u25BA", 88, 44);
        private readonly Button _back = NewButton("\u25BC", 44, 88);
        private readonly Button _up = NewButton("Z+", 0, 132);
        private readonly Button _down = NewButton("Z-", 88, 132);
        private readonly Label _coOrdinates = new Label { Location = new Point(0, 172), Size = new Size(132, 18), TextAlign = ContentAlignment.MiddleCenter };
        /// <summary>
        /// While a button is held, moves repeat every 300 ms, on top of the single move the Click
        /// handler makes on release.
        /// </summary>
        private readonly Timer _repeatTimer = new Timer { Interval = 300 };

        public MicroscopeStageControlView()
        {
            _pad.Controls.AddRange(new Control[] { _forward, _left, _right, _back, _up, _down });
            Controls.Add(_pad);
            Controls.Add(_coOrdinates);
            Wire(_forward, () => Move(_xySensitivity, s => s.MoveDeltaForward()));
            Wire(_back, () => Move(_xySensitivity, s => s.MoveDeltaBack()));
            Wire(_left, () => Move(_xySensitivity, s => s.MoveDeltaLeft()));
            Wire(_right, () => Move(_xySensitivity, s => s.MoveDeltaRight()));
            Wire(_up, () => Move(_zSensitivity, s => s.MoveDeltaUp()));
            Wire(_down, () => Move(_zSensitivity, s => s.MoveDeltaDown()));
            _repeatTimer.Tick += RepeatTimerTick;
        }

        private static Button NewButton(string text, int x, int y)
        {
            return new Button { Text = text, Location = new Point(x, y), Size = new Size(44, 36) };
        }

        private void Wire(Button button, Action move)
        {
            // The Tag holds the move so that RepeatTimerTick can find and rerun it without knowing
            // which button it is.
            button.Tag = move;
            button.Click += (s, e) => move();
            button.MouseDown += (s, e) => _repeatTimer.Start();
            button.MouseUp += (s, e) => _repeatTimer.Stop();
        }

        private void Move(double step, Action<MicroscopeStageControl> move)
        {
            if (_stageControl == null || !_stageControl.IsConnected)
            {
                return;
            }
            // XyzDelta is set on every press because one property serves both the X/Y and the Z
            // steps; with the defaults, a forward press moves by 10 and a Z+ press by 1.
            _stageControl.XyzDelta = step;
            move(_stageControl);
        }

        /// <summary>
        /// Must be called before the buttons are used; the page's presenter connects the stage.
        /// </summary>
        public void Configure(MicroscopeStageControl stageControl)
        {
            // Only the PropertyChanged subscription happens here; connecting the stage is left to
            // the caller, and Move checks IsConnected on each press.
            _stageControl = stageControl;
            _stageControl.PropertyChanged += StageControlOnPropertyChanged;
        }

        private void StageControlOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Other property changes are ignored, and an event arriving after disposal would
            // otherwise touch a disposed label.
            if (args.PropertyName != "XyzCoOrdinates" || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Re-enters this handler on the UI thread, where InvokeRequired is false and the
                // label can be set.
                BeginInvoke(new Action(() => StageControlOnPropertyChanged(sender, args)));
                return;
            }
            _coOrdinates.Text = Convert.ToString(_stageControl.XyzCoOrdinates);
        }

        /// <summary>
        /// Centres the pad in whatever panel the page has put this control into.
        /// </summary>
        public void CenterComponents()
        {
            // Math.Max pins the pad to the top-left edge when the control is smaller than the pad.
            // With a 200 x 250 client area: left = (200-132)/2 = 34, top = (250-168-18)/2 = 32,
            // and the label goes at 32+168+4 = 204.
            var left = Math.Max(0, (ClientSize.Width - _pad.Width) / 2);
            var top = Math.Max(0, (ClientSize.Height - _pad.Height - _coOrdinates.Height) / 2);
            _pad.Location = new Point(left, top);
            _coOrdinates.Location = new Point(left, _pad.Bottom + 4);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CenterComponents();
        }

        /// <summary>
        /// Asks for the X/Y and Z steps of one press.
        /// </summary>
        public void SetStageSensitivity()
        {
            using (var dialog = new AdjustStageMovementSensitivityDialog { XySensitivity = _xySensitivity, Zsensitivity = _zSensitivity })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Both values are replaced only on OK; cancelling keeps the old steps.
                    _xySensitivity = dialog.XySensitivity;
                    _zSensitivity = dialog.Zsensitivity;
                }
            }
        }

        private void RepeatTimerTick(object sender, EventArgs e)
        {
            // The focused button is the one held down.
            if (MouseButtons != MouseButtons.Left)
            {
                // MouseButtons reads the live mouse state; anything but the left button alone
                // stops the timer, so the repeat cannot outlive the press.
                _repeatTimer.Stop();
                return;
            }
            foreach (Control button in _pad.Controls)
            {
                // Clicking a button focuses it, which is how the held button is found; only
                // buttons whose Tag is an Action are run.
                if (button.Focused && button.Tag is Action)
                {
                    ((Action)button.Tag)();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _repeatTimer.Dispose();
                if (_stageControl != null)
                {
                    // Unhooking stops the stage control from calling into this disposed view.
                    _stageControl.PropertyChanged -= StageControlOnPropertyChanged;
                }
            }
            base.Dispose(disposing);
        }
    }
}
