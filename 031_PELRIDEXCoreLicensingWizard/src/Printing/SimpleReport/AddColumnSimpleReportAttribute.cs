using System;

namespace PELRIDEX.Printing.SimpleReport
{
	/// <summary>
	/// Marks a property of a report row as a report column: its header, the format of its value,
	/// whether long values wrap, and its width relative to the other columns.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AddColumnSimpleReportAttribute : Attribute
	{
		public AddColumnSimpleReportAttribute(string header, string format, bool wrap, int relativeWidth)
		{
			Header = header;
			Format = format;
			Wrap = wrap;
			RelativeWidth = relativeWidth;
		}

		public string Header { get; private set; }
		public string Format { get; private set; }
		public bool Wrap { get; private set; }
		public int RelativeWidth { get; private set; }
	}

	/// <summary>A row of a report's data source that steers the printing instead of being printed.</summary>
	public class Command
	{
		public enum CommandType
		{
			/// <summary>The rows after the command are printed.</summary>
			PrintingOn
		}

		public CommandType ExecuteCommandType { get; set; }
	}
}
