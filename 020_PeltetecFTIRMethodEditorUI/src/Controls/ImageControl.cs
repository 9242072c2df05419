using System;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    /// <summary>
    /// An image of the visible-image page: a header line (the stage co-ordinates) over a picture box
    /// kept at the page's aspect ratio, with the mosaic grid and, when the scale is known, the image's
    /// width and height in micrometres drawn over it.
    /// </summary>
    public class ImageControl : UserControl
    {
        private readonly Label _headerLabel = new Label { Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox _pictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.StretchImage, BackColor = Color.Black };
        private double _aspectRatio = 1.0;
        private bool _haveAxisScaleInfo;
        private double _xlength;
        private double _ylength;

        public ImageControl()
        {
            Controls.Add(_pictureBox);
            Controls.Add(_headerLabel);
            _pictureBox.Paint += PictureBoxPaint;
            Resize += (s, e) => FitPictureBox();
        }

        public ContextMenuStrip ImageBoxContextMenu
        {
            get { return _pictureBox.ContextMenuStrip; }
            set { _pictureBox.ContextMenuStrip = value; }
        }

        /// <summary>
        /// Width over height of the picture box.
        /// </summary>
        public double AspectRatio
        {
            get { return _aspectRatio; }
            set
            {
                _aspectRatio = value;
                FitPictureBox();
            }
        }

        public string ImageHeaderLabel
        {
            get { return _headerLabel.Text; }
            set
            {
                // The stage poll sets this from its worker thread.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => _headerLabel.Text = value));
                    return;
                }
                _headerLabel.Text = value;
            }
        }

        public DrawMosaicGrid VisDrawMosaicGridDraw { get; set; }

        public bool HaveAxisScaleInfo
        {
            set { _haveAxisScaleInfo = value; _pictureBox.Invalidate(); }
        }

        public double Xlength
        {
            set { _xlength = value; _pictureBox.Invalidate(); }
        }

        public double Ylength
        {
            set { _ylength = value; _pictureBox.Invalidate(); }
        }

        public PictureBox ImagePictureBox
        {
            get { return _pictureBox; }
        }

        public void SetPictureBoxResizeEvent(EventHandler handler)
        {
            _pictureBox.Resize += handler;
        }

        /// <summary>
        /// The largest box of the aspect ratio that fits under the header, centred.
        /// </summary>
        private void FitPictureBox()
        {
            int availableWidth = ClientSize.Width;
            int availableHeight = ClientSize.Height - _headerLabel.Height;
            if (availableWidth <= 0 || availableHeight <= 0 || _aspectRatio <= 0)
            {
                return;
            }
            int width = availableWidth;
            var height = (int)(width / _aspectRatio);
            if (height > availableHeight)
            {
                height = availableHeight;
                width = (int)(height * _aspectRatio);
            }
            _pictureBox.Bounds = new Rectangle((availableWidth - width) / 2, _headerLabel.Height, width, height);
        }

        private void PictureBoxPaint(object sender, PaintEventArgs e)
        {
            if (VisDrawMosaicGridDraw != null && VisDrawMosaicGridDraw.Enabled)
            {
                VisDrawMosaicGridDraw.DrawGrid(e.Graphics);
            }
            if (_haveAxisScaleInfo)
            {
                string scale = string.Format("{0:0} µm x {1:0} µm", _xlength, _ylength);
                e.Graphics.DrawString(scale, Font, Brushes.Yellow, 4, _pictureBox.Height - Font.Height - 4);
            }
        }
    }
}
