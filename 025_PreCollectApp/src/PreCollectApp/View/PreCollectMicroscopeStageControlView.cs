/*
 * A user control that moves a microscope stage through the MicroscopeStageControl passed to
 * Configure, which has to be called before the control loads because Load connects to the stage
 * and every handler uses it. A click on an arrow button moves the stage one step of the current
 * delta. Holding a button down starts a repeat timer that keeps moving the stage in the focused
 * button's direction. Coordinate changes raised by the stage are written into the label on the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PreCollectApp.PreCollectModel;
using Peltetec.FTIR.FTIRPresentation;

namespace PreCollectApp.View
{
    public partial class PreCollectMicroscopeStageControlView : UserControl
    {
        private MicroscopeStageControl _stageControl;

        public PreCollectMicroscopeStageControlView()
        {
            InitializeComponent();
        }

        public void Configure(MicroscopeStageControl stageControl)
        {
            _stageControl = stageControl;
            // Starts the step at the delta box's value; the box replaces it whenever it changes.
            SetXyZdelta((double)StageDeltaNumericUpDown.Value);
            _stageControl.PropertyChanged += StageControlOnPropertyChanged;
        }

        private void StageControlOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // PropertyChanged may be raised on another thread, and WinForms controls may only be
            // touched on the UI thread, so the handler runs itself again there through Invoke.
            if (InvokeRequired)
            {
                Invoke(new Action<object, PropertyChangedEventArgs>(StageControlOnPropertyChanged), sender, args);
                return;
            }
            // The value of any changed property is read by reflection, but only XyzCoOrdinates is
            // shown.
            var value = _stageControl.GetType().GetProperty(args.PropertyName).GetValue(_stageControl, null);
            if (args.PropertyName == "XyzCoOrdinates")
            {
                XyzCoOrdinatesLabel.Text = value.ToString();
            }
        }

        private void StageMoveLeftButtonClick(object sender, EventArgs e)
        {
            _stageControl.MoveDeltaLeft();
        }

        private void StageMoveRightButtonClick(object sender, EventArgs e)
        {
            _stageControl.MoveDeltaRight();
        }

        private void StageMoveBackButtonClick(object sender, EventArgs e)
        {
            _stageControl.MoveDeltaBack();
        }

        private void StageMoveForwardButtonClick(object sender, EventArgs e)
        {
            _stageControl.MoveDeltaForward();
        }

        private void StageMoveUpButtonClick(object sender, EventArgs e)
        {
            _stageControl.MoveDeltaUp();
        }

        private void StageMoveDownButtonClick(object sender, EventArgs e)
        {
            _stageControl.MoveDeltaDown();
        }

        private void StageDeltaNumericUpDownValueChanged(object sender, EventArgs e)
        {
            // The box holds two decimal places, with a minimum of 0.1 and a starting value of
            // 10.0.
            var delta = (double)StageDeltaNumericUpDown.Value;
            SetXyZdelta(delta);
        }

        private void SetXyZdelta(double delta)
        {
            _stageControl.XyzDelta = delta;
        } 

        private void PreCollectMicroscopeStageControlViewLoad(object sender, EventArgs e)
        {
            // In the designer no stage has been configured, so Connect is skipped.
            if (DesignMode)
                return;
            _stageControl.Connect();
        }

        private void ButtonRepeatTimerTick(object sender, EventArgs e)
        {
            // Pressing a button gives it focus, so the focused button gives the direction. If the
            // release is missed by MouseUp, the timer stops on its next tick here.
            if (MouseButtons == MouseButtons.Left)
            {
                if (StageMoveForwardButton.Focused)
                {
                    _stageControl.MoveDeltaForward();
                }
                if (StageMoveBackButton.Focused)
                {
                    _stageControl.MoveDeltaBack();
                }
                if (StageMoveLeftButton.Focused)
                {
                    _stageControl.MoveDeltaLeft();
                }
                if (StageMoveRightButton.Focused)
                {
                    _stageControl.MoveDeltaRight();
                }
                if (StageMoveUpButton.Focused)
                {
                    _stageControl.MoveDeltaUp();
                }
                if (StageMoveDownButton.Focused)
                {
                    _stageControl.MoveDeltaDown();
                }
            }
            else
            {
                ButtonRepeatTimer.Stop();
            }
        }

        private void StageMoveButtonMouseDown(object sender, MouseEventArgs e)
        {
            // The first tick comes 300 ms after the press, and the release still raises Click. So
            // a 700 ms hold moves the stage three steps: two ticks and one click.
            ButtonRepeatTimer.Start();
        }

        private void StageMoveButtonMouseUp(object sender, MouseEventArgs e)
        {
            ButtonRepeatTimer.Stop();
        }

    }
}
