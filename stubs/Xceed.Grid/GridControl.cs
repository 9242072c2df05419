// Stand-in for Xceed.Grid.GridControl and Xceed.Grid.Editors.GridComboBox of the commercial grid
// control library: a plain grid that draws a header and its data rows, selects a row on click and
// edits a cell with its column's editor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public class GridControl : Control, ISupportInitialize
	{
		private readonly TextBox mTextEditor = new TextBox();
		private readonly HashSet<Control> mHookedEditors = new HashSet<Control>();
		private Control mEditor;
		private Cell mEditedCell;

		public GridControl()
		{
			Columns = new ColumnCollection();
			DataRows = new DataRowCollection(this);
			FixedHeaderRows = new RowCollection<Row>();
			SelectedRows = new RowCollection<Row>();
			BackColor = SystemColors.Window;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public ColumnCollection Columns { get; private set; }
		public DataRow DataRowTemplate { get; set; }
		public RowCollection<Row> FixedHeaderRows { get; private set; }
		public DataRowCollection DataRows { get; private set; }
		public RowCollection<Row> SelectedRows { get; private set; }
		/// <summary>
		/// SelectionMode is stored and never read in this stub, so a click always leaves exactly
		/// one selected row, whereas Xceed's grid follows this setting, which can allow several
		/// rows to be selected at once.
		/// </summary>
		public SelectionMode SelectionMode { get; set; }
		public bool SingleClickEdit { get; set; }
		public Cell CurrentCell { get; private set; }

		private int RowHeight
		{
			get { return Font.Height + 6; }
		}

		private int HeaderHeight
		{
			get
			{
				foreach (Row row in FixedHeaderRows)
				{
					if (row is ColumnManagerRow && row.Visible)
					{
						return RowHeight;
					}
				}
				return 0;
			}
		}

		internal void RemoveRow(Row row)
		{
			EndCellEdit();
			DataRows.Items.Remove((DataRow)row);
			ClearSelection();
		}

		internal void ClearSelection()
		{
			SelectedRows.Items.Clear();
			CurrentCell = null;
			Invalidate();
		}

		private Rectangle CellBounds(int rowIndex, int columnIndex)
		{
			int x = 0;
			for (int i = 0; i < columnIndex; i++)
			{
				x += Columns[i].Width;
			}
			return new Rectangle(x, HeaderHeight + rowIndex * RowHeight, Columns[columnIndex].Width, RowHeight);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			for (int c = 0; c < Columns.Count; c++)
			{
				if (HeaderHeight > 0)
				{
					Rectangle header = CellBounds(-1, c);
					g.FillRectangle(SystemBrushes.Control, header);
					g.DrawRectangle(SystemPens.ControlDark, header);
					TextRenderer.DrawText(g, Columns[c].Title, Font, header, ForeColor, TextFormatFlags.VerticalCenter);
				}
				for (int r = 0; r < DataRows.Count; r++)
				{
					Rectangle bounds = CellBounds(r, c);
					if (SelectedRows.Items.Contains(DataRows[r]))
					{
						g.FillRectangle(SystemBrushes.Highlight, bounds);
					}
					g.DrawRectangle(SystemPens.ControlLight, bounds);
					object value = DataRows[r].Cells[c].Value;
					Color color = SelectedRows.Items.Contains(DataRows[r]) ? SystemColors.HighlightText : ForeColor;
					TextRenderer.DrawText(g, value == null ? "" : value.ToString(), Font, bounds, color, TextFormatFlags.VerticalCenter);
				}
			}
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			SelectCell(e.Location, SingleClickEdit);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			SelectCell(e.Location, true);
		}

		private void SelectCell(Point location, bool edit)
		{
			EndCellEdit();
			int rowIndex = (location.Y - HeaderHeight) / RowHeight;
			if (location.Y < HeaderHeight || rowIndex >= DataRows.Count)
			{
				return;
			}
			for (int c = 0; c < Columns.Count; c++)
			{
				if (CellBounds(rowIndex, c).Contains(location))
				{
					SelectedRows.Items.Clear();
					SelectedRows.Items.Add(DataRows[rowIndex]);
					CurrentCell = DataRows[rowIndex].Cells[c];
					Invalidate();
					if (edit && !((DataCell)CurrentCell).ReadOnly)
					{
						BeginCellEdit(rowIndex, c);
					}
					return;
				}
			}
		}

		private void BeginCellEdit(int rowIndex, int columnIndex)
		{
			mEditedCell = CurrentCell;
			mEditor = Columns[columnIndex].CellEditor ?? mTextEditor;
			if (mHookedEditors.Add(mEditor))
			{
				mEditor.Leave += delegate { EndCellEdit(); };
				ComboBox combo = mEditor as ComboBox;
				if (combo != null)
				{
					combo.SelectionChangeCommitted += delegate { CommitEditor(); };
				}
			}
			mEditor.Bounds = CellBounds(rowIndex, columnIndex);
			mEditor.Text = mEditedCell.Value == null ? "" : mEditedCell.Value.ToString();
			Controls.Add(mEditor);
			mEditor.Visible = true;
			mEditor.Focus();
		}

		private void CommitEditor()
		{
			if (mEditor == null || mEditedCell == null)
			{
				return;
			}
			ComboBox combo = mEditor as ComboBox;
			if (combo != null)
			{
				if (combo.SelectedItem != null)
				{
					mEditedCell.Value = combo.SelectedItem;
				}
			}
			else
			{
				mEditedCell.Value = mEditor.Text;
			}
			Invalidate();
		}

		private void EndCellEdit()
		{
			if (mEditor == null)
			{
				return;
			}
			CommitEditor();
			Control editor = mEditor;
			mEditor = null;
			mEditedCell = null;
			editor.Visible = false;
			Controls.Remove(editor);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace Xceed.Grid.Editors
{
	/// <summary>Combo box that edits a grid cell; it is a child of its grid while it edits.</summary>
	public class GridComboBox : ComboBox
	{
		public GridComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}
	}
}
