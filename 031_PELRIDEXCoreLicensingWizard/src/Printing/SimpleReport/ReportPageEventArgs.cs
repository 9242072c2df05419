using System.Drawing;
using System.Drawing.Printing;

namespace PELRIDEX.Printing.SimpleReport
{
	/// <summary>Writes lines down the body of one report page.</summary>
	public class ReportPageEventArgs
	{
		private readonly PrintPageEventArgs mPage;
		private float mY;

		public ReportPageEventArgs(PrintPageEventArgs page, Font textFont, float top, float bottom)
		{
			mPage = page;
			TextFont = textFont;
			mY = top;
			Bottom = bottom;
		}

		public Font TextFont { get; set; }
		public float Bottom { get; private set; }
		public float Y { get { return mY; } }

		public bool HasMorePages
		{
			get { return mPage.HasMorePages; }
			set { mPage.HasMorePages = value; }
		}

		/// <summary>Writes text across the page's margins, wrapping it onto as many lines as it needs.</summary>
		public void WriteLineWrap(string text)
		{
			Rectangle margins = mPage.MarginBounds;
			WriteLineWrap(text, margins.Left, margins.Width);
		}

		internal float WriteLineWrap(string text, float left, float width)
		{
			SizeF size = mPage.Graphics.MeasureString(text.Length == 0 ? " " : text, TextFont, (int)width);
			mPage.Graphics.DrawString(text, TextFont, Brushes.Black, new RectangleF(left, mY, width, size.Height));
			mY += size.Height;
			return size.Height;
		}

		internal void MoveDown(float height)
		{
			mY += height;
		}

		/// <summary>True when fewer than the given number of lines still fit on the page.</summary>
		public bool EndOfPage(int lines)
		{
			return mY + lines * TextFont.GetHeight(mPage.Graphics) > Bottom;
		}
	}
}
