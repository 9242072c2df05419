/*
 * Wraps an offscreen ZedGraph control to draw spectra as line graphs and write them to image
 * files. A caller sets the axis ranges and titles, adds curves pulled from a document by spectrum
 * name, and then calls Save. Save sizes the fonts, recalculates the axes and renders the control
 * to a 500 by 250 bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.TalkToResPro;
using ZedGraph;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	internal class AstmZedGraph
	{
		private readonly ZedGraphControl _graphControl;

		public readonly GraphPane GrphPane;

		public AstmZedGraph()
		{
			_graphControl = new ZedGraphControl();
			GrphPane = _graphControl.GraphPane;

			// Set the titles and axis labels
			TitleText = "";
			XAxisTitleText = "Wavenumber (cm-1)";

			// Set the width of the control
			_graphControl.Width = 500;
			_graphControl.Height = 250;
			// axis gridlines
			GrphPane.YAxis.MajorGrid.IsVisible = true;

			// The reversed x axis puts high wavenumbers on the left.
			GrphPane.XAxis.Scale.IsReverse = true;

			_graphControl.IsShowHScrollBar = false;
			_graphControl.IsShowVScrollBar = false;
			// The zero line is off by default; YAxisZeroLine turns it on for the difference graph.
			GrphPane.YAxis.MajorGrid.IsZeroLine = false;
			GrphPane.Chart.Fill
				= new Fill(Color.White, Color.LightGray, 45.0f);
		}

		public string TitleText { set { GrphPane.Title.Text = value; } }

		public string XAxisTitleText { set { GrphPane.XAxis.Title.Text = value; } }

		public string YAxisTitleText { set { GrphPane.YAxis.Title.Text = value; } }

		public bool YAxisZeroLine
		{
			set { GrphPane.YAxis.MajorGrid.IsZeroLine = value; }
		}

		public void SetXAxisRange(double min, double max)
		{
			GrphPane.XAxis.Scale.Min = min;
			GrphPane.XAxis.Scale.Max = max;
		}

		public void SetYAxisRange(double min, double max)
		{
			GrphPane.YAxis.Scale.Min = min;
			GrphPane.YAxis.Scale.Max = max;
		}

		/// <summary>
		/// Copies the spectrum's points into a PointPairList and adds them as a plain line without
		/// markers.
		/// </summary>
		public void AddCurve(WrappedBCStdDoc doc, string spectrumName, string label,
			Color color)
		{
			var dataCollection = new System.Collections.Generic.List<PointF>();
			ASTMCollectMeasurement.GetSpectraData(doc, dataCollection, spectrumName);
			var list = new PointPairList();
			foreach (PointF point in dataCollection)
			{
				list.Add(point.X, point.Y);
			}

			GrphPane.AddCurve(label, list, color, SymbolType.None);
		}

		public void Save(String fileName)
		{
			// The size is computed in integer arithmetic before the conversion to float: 500 * 250
			// / 7000 gives 17, not 17.86.
			float size = _graphControl.Width * _graphControl.Height / 7000;
			GrphPane.Legend.FontSpec.Size = size;
			GrphPane.XAxis.Scale.FontSpec.Size = size;
			GrphPane.YAxis.Scale.FontSpec.Size = size;
			GrphPane.XAxis.Title.FontSpec.Size = size;
			GrphPane.YAxis.Title.FontSpec.Size = size;

			// AxisChange applies the pane's scale settings before the control is drawn to the
			// bitmap.
			_graphControl.AxisChange();
			_graphControl.Invalidate();

			var bitmap = new Bitmap(_graphControl.Width, _graphControl.Height);
			_graphControl.DrawToBitmap(bitmap,
				new Rectangle(0, 0, _graphControl.Width, _graphControl.Height));
			// Through a file stream, so the backslash path also works where GDI+ takes it literally (Mono).
			using (var stream = System.IO.File.Create(fileName)) bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

			bitmap.Dispose();
		}
	}
}
