/*
 * Prints a list of row objects page by page as a PrintDocument. PrintReport hands the document to
 * a preview dialog, which calls OnBeginPrint once and then OnPrintPage for each page. OnBeginPrint
 * resets the row cursor and column list that the page calls share. Each page draws its header,
 * rule and footer, then prints rows from the cursor through PrintRow until one more text line
 * would not fit, and asks for another page while rows remain. Command rows are consumed and never
 * printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;

namespace PELRIDEX.Printing.SimpleReport
{
	/// <summary>
	/// Prints a list of rows as a report: a title, a subtitle and a footer on each page, and one
	/// line per row with the row's properties marked by AddColumnSimpleReportAttribute as columns.
	/// </summary>
	public class ReportDocument : PrintDocument
	{
		/// <summary>
		/// Chosen from the first printed row and reused for every later row and page; null until
		/// then.
		/// </summary>
		private List<PropertyInfo> mColumns;
		private int mNextRow;

		public ReportDocument()
		{
			Font = new Font(FontFamily.GenericSansSerif, 10);
			TextFont = new Font(FontFamily.GenericSansSerif, 9);
			PrintDottedLine = true;
		}

		public string Title { get; set; }
		public string SubTitleLeft { get; set; }
		public string FooterLeft { get; set; }
		/// <summary>Font of the title.</summary>
		public Font Font { get; set; }
		/// <summary>Font of the rows.</summary>
		public Font TextFont { get; set; }
		/// <summary>Finds the columns from the attributes of the rows' properties.</summary>
		public bool AutoDiscover { get; set; }
		/// <summary>Draws a dotted line under each row.</summary>
		public bool PrintDottedLine { get; set; }
		public IList DataSource { get; set; }

		/// <summary>Shows the report in a print preview, from which it is printed.</summary>
		public void PrintReport()
		{
			using (PrintPreviewDialog preview = new PrintPreviewDialog())
			{
				preview.Document = this;
				preview.ShowDialog();
			}
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			// Reset because printing from the preview runs the whole document again after the
			// preview has rendered it; without this, the second run would start past the last row.
			mNextRow = 0;
			mColumns = null;
		}

		private List<PropertyInfo> Columns(object row)
		{
			List<PropertyInfo> columns = new List<PropertyInfo>();
			foreach (PropertyInfo property in row.GetType().GetProperties())
			{
				// With AutoDiscover off, every public property becomes a column; with it on, only
				// properties that carry the attribute do, inherited ones included.
				if (!AutoDiscover || property.IsDefined(typeof(AddColumnSimpleReportAttribute), true))
				{
					columns.Add(property);
				}
			}
			return columns;
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			Rectangle margins = e.MarginBounds;
			Graphics g = e.Graphics;
			float y = margins.Top;
			if (!string.IsNullOrEmpty(Title))
			{
				g.DrawString(Title, Font, Brushes.Black, margins.Left, y);
				y += Font.GetHeight(g);
			}
			if (!string.IsNullOrEmpty(SubTitleLeft))
			{
				g.DrawString(SubTitleLeft, TextFont, Brushes.Black, margins.Left, y);
				y += TextFont.GetHeight(g);
			}
			g.DrawLine(Pens.Black, margins.Left, y + 2, margins.Right, y + 2);
			float footerTop = margins.Bottom - TextFont.GetHeight(g);
			if (!string.IsNullOrEmpty(FooterLeft))
			{
				g.DrawString(FooterLeft, TextFont, Brushes.Black, margins.Left, footerTop);
			}

			ReportPageEventArgs body = new ReportPageEventArgs(e, TextFont, y + 6, footerTop - 4);
			IList rows = DataSource ?? new ArrayList();
			bool printing = true;
			// Stops the page once a single TextFont line would no longer fit above the body
			// bottom.
			while (mNextRow < rows.Count && !body.EndOfPage(1))
			{
				// The post-increment consumes the row even when it is a Command, so commands take
				// no space on the page.
				object row = rows[mNextRow++];
				Command command = row as Command;
				if (command != null)
				{
					if (command.ExecuteCommandType == Command.CommandType.PrintingOn)
					{
						printing = true;
					}
					continue;
				}
				if (printing)
				{
					PrintRow(g, body, row, margins);
				}
			}
			e.HasMorePages = mNextRow < rows.Count;
		}

		private void PrintRow(Graphics g, ReportPageEventArgs body, object row, Rectangle margins)
		{
			if (mColumns == null)
			{
				mColumns = Columns(row);
			}
			int totalWidth = 0;
			foreach (PropertyInfo column in mColumns)
			{
				totalWidth += RelativeWidth(column);
			}
			float top = body.Y;
			float left = margins.Left;
			float height = 0;
			foreach (PropertyInfo column in mColumns)
			{
				// Each column gets its share of the margin width: relative widths 1 and 2 over 600
				// units give 200 and 400.
				float width = margins.Width * RelativeWidth(column) / Math.Max(totalWidth, 1);
				AddColumnSimpleReportAttribute attribute = Attribute(column);
				object value = column.GetValue(row, null);
				// A Format of "F2" builds "{0:F2}", which turns 3.14159 into 3.14; a null value
				// prints as an empty string.
				string text = value == null ? "" : (attribute != null && attribute.Format.Length > 0
					? string.Format("{0:" + attribute.Format + "}", value) : value.ToString());
				// Each column starts at the row's top, because WriteLineWrap moved Y down for the
				// previous column.
				body.MoveDown(top - body.Y);
				// Unwrapped columns are measured 10000 units wide so their text stays on one line;
				// the row height is that of the tallest column.
				height = Math.Max(height, body.WriteLineWrap(text, left, attribute == null || attribute.Wrap ? width : 10000));
				left += width;
			}
			body.MoveDown(top + height - body.Y);
			if (PrintDottedLine)
			{
				using (Pen dotted = new Pen(Color.Gray))
				{
					dotted.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					g.DrawLine(dotted, margins.Left, body.Y, margins.Right, body.Y);
				}
			}
		}

		private static AddColumnSimpleReportAttribute Attribute(PropertyInfo column)
		{
			object[] attributes = column.GetCustomAttributes(typeof(AddColumnSimpleReportAttribute), true);
			return attributes.Length > 0 ? (AddColumnSimpleReportAttribute)attributes[0] : null;
		}

		private static int RelativeWidth(PropertyInfo column)
		{
			AddColumnSimpleReportAttribute attribute = Attribute(column);
			// Unmarked properties and widths below 1 count as 1, so no column gets a zero or
			// negative width.
			return attribute == null ? 1 : Math.Max(attribute.RelativeWidth, 1);
		}
	}
}
