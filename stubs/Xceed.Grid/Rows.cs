// Stand-in for the rows, cells and columns of Xceed.Grid, the commercial grid control library:
// the parts of a grid that hold its values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Grid
{
	/// <summary>
	/// Keeps a grid's rows, cells and columns in plain lists. Adding a cell ties it to its row, and
	/// adding a column numbers it by its position. DataRowCollection.AddNew builds each new row
	/// from the grid's DataRowTemplate, copying each template cell's field name and read-only
	/// state. When no template is set, it makes one unnamed cell per column.
	/// </summary>
	public static class Licenser
	{
		public static string LicenseKey { get; set; }
	}

	public class Cell
	{
		public string FieldName { get; private set; }
		public object Value { get; set; }
		public Row ParentRow { get; internal set; }

		public void Initialize(string fieldName)
		{
			FieldName = fieldName;
		}
	}

	public class DataCell : Cell
	{
		public bool ReadOnly { get; set; }
	}

	public class ColumnManagerCell : Cell
	{
	}

	public class CellCollection : IEnumerable
	{
		private readonly List<Cell> mCells = new List<Cell>();
		private readonly Row mRow;

		internal CellCollection(Row row)
		{
			mRow = row;
		}

		public int Count { get { return mCells.Count; } }
		public Cell this[int index] { get { return mCells[index]; } }

		public void Add(Cell cell)
		{
			cell.ParentRow = mRow;
			mCells.Add(cell);
		}

		public IEnumerator GetEnumerator()
		{
			return mCells.GetEnumerator();
		}
	}

	public class Row
	{
		public Row()
		{
			Cells = new CellCollection(this);
			Visible = true;
		}

		public CellCollection Cells { get; private set; }
		public bool Visible { get; set; }
		internal GridControl Grid { get; set; }

		/// <summary>Takes this row out of its grid.</summary>
		public void Remove()
		{
			if (Grid != null)
			{
				Grid.RemoveRow(this);
			}
		}
	}

	public class DataRow : Row, ISupportInitialize
	{
		public bool ReadOnly { get; set; }

		/// <summary>Ends the edit of the row; its values are already in its cells.</summary>
		public void EndEdit()
		{
			if (Grid != null)
			{
				Grid.Invalidate();
			}
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class GroupByRow : Row
	{
	}

	public class ColumnManagerRow : Row, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class Column
	{
		public Column()
		{
			Width = 100;
		}

		public string FieldName { get; private set; }
		public Type DataType { get; private set; }
		public int Index { get; internal set; }
		public string Title { get; set; }
		public int Width { get; set; }
		/// <summary>Control that edits this column's cells; a text box when none is set.</summary>
		public Control CellEditor { get; set; }

		public void Initialize(string fieldName, Type dataType)
		{
			FieldName = fieldName;
			DataType = dataType;
		}
	}

	public class ColumnCollection : IEnumerable
	{
		private readonly List<Column> mColumns = new List<Column>();

		public int Count { get { return mColumns.Count; } }
		public Column this[int index] { get { return mColumns[index]; } }

		public void Add(Column column)
		{
			column.Index = mColumns.Count;
			mColumns.Add(column);
		}

		public IEnumerator GetEnumerator()
		{
			return mColumns.GetEnumerator();
		}
	}

	public class RowCollection<T> : IEnumerable where T : Row
	{
		internal readonly List<T> Items = new List<T>();

		public int Count { get { return Items.Count; } }
		public T this[int index] { get { return Items[index]; } }

		public void Add(T row)
		{
			Items.Add(row);
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class DataRowCollection : RowCollection<DataRow>
	{
		private readonly GridControl mGrid;

		internal DataRowCollection(GridControl grid)
		{
			mGrid = grid;
		}

		/// <summary>Adds a row with one empty cell for each cell of the grid's row template.</summary>
		public DataRow AddNew()
		{
			DataRow row = new DataRow();
			row.Grid = mGrid;
			DataRow template = mGrid.DataRowTemplate;
			int count = template != null ? template.Cells.Count : mGrid.Columns.Count;
			for (int i = 0; i < count; i++)
			{
				DataCell cell = new DataCell();
				if (template != null)
				{
					cell.Initialize(template.Cells[i].FieldName);
					cell.ReadOnly = template.ReadOnly || ((DataCell)template.Cells[i]).ReadOnly;
				}
				row.Cells.Add(cell);
			}
			Items.Add(row);
			mGrid.Invalidate();
			return row;
		}

		public void Clear()
		{
			Items.Clear();
			mGrid.ClearSelection();
		}
	}
}
