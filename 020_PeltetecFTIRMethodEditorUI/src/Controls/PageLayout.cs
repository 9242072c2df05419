using System.Drawing;
using System.Windows.Forms;

namespace Peltetec.FTIR.MethodEditorUI
{
    /// <summary>
    /// Lays out the pages built in code (Notes, Configure, Microscope configuration): a header, then
    /// group boxes holding label/control rows.
    /// </summary>
    internal static class PageLayout
    {
        public static GroupBox AddGroup(Control page, string text, TableLayoutPanel rows)
        {
            var group = new GroupBox { Text = text, Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8) };
            rows.Dock = DockStyle.Fill;
            group.Controls.Add(rows);
            page.Controls.Add(group);
            // Each group docks below the ones added before it.
            group.BringToFront();
            return group;
        }

        public static TableLayoutPanel NewRows()
        {
            var rows = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
            return rows;
        }

        public static Label AddRow(TableLayoutPanel rows, string caption, Control control)
        {
            var label = new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Margin = new Padding(3, 6, 3, 3) };
            rows.Controls.Add(label, 0, rows.RowCount);
            if (control != null)
            {
                control.Width = 250;
                rows.Controls.Add(control, 1, rows.RowCount);
            }
            rows.RowCount++;
            return label;
        }

        public static void AddWide(TableLayoutPanel rows, Control control)
        {
            control.AutoSize = true;
            rows.Controls.Add(control, 0, rows.RowCount);
            rows.SetColumnSpan(control, 2);
            rows.RowCount++;
        }

        public static ComboBox NewList()
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        }

        public static HeaderTextControl AddHeader(Control page, string text)
        {
            var header = new HeaderTextControl { headerText = text, ShowUnderline = true, Dock = DockStyle.Top, BackColor = Color.Transparent, TabStop = false };
            page.Controls.Add(header);
            // Docked first, so it stays above the page's groups.
            header.SendToBack();
            return header;
        }
    }
}
