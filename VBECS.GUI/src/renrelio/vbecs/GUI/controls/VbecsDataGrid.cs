using System;
using System.Data;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Asks the grid's host for the cell that follows the current one.
	/// </summary>
	public delegate void NextCellEventHandler();

	/// <summary>
	/// The test-entry grid: Enter in a column that processes across asks the host for the next
	/// cell (NextCell), Tab leaves the grid, and a row's tooltip comes from one column.
	/// </summary>
	public class VbecsDataGrid : DataGrid
	{
		private readonly ToolTip _toolTip = new ToolTip();
		private int _toolTipRow = -1;

		public VbecsDataGrid()
		{
			ToolTipColumn = -1;
		}

		/// <summary>Raised when Enter is pressed in a column that processes across.</summary>
		public event NextCellEventHandler NextCell;

		/// <summary>True while the grid moves on after Enter.</summary>
		public bool EnterKeyPressed { get; private set; }

		/// <summary>Set when the grid is entered or a navigation key (Tab, Enter) is pressed; the host resets it.</summary>
		public bool GridEntered { get; set; }

		/// <summary>The column of the data source whose text is a row's tooltip; -1 for none.</summary>
		public int ToolTipColumn { get; set; }

		public void SetCurrentCell(int row, int column)
		{
			CurrentCell = new DataGridCell(row, column);
		}

		protected override void OnEnter(EventArgs e)
		{
			GridEntered = true;
			base.OnEnter(e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Tab)
			{
				GridEntered = true;
				OnLostFocus(new VbecsGridEventArgs(true));
				return true;
			}
			if (keyData == Keys.Enter)
			{
				GridEntered = true;
				EnterKeyPressed = true;
				try
				{
					DataGridKeyTrapTextBoxColumn column = CurrentColumn() as DataGridKeyTrapTextBoxColumn;
					if ((column == null || column.ProcessAcross) && NextCell != null)
						NextCell();
				}
				finally
				{
					EnterKeyPressed = false;
				}
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// A cell's text box hands its keys to the grid first: Enter and Tab take the grid's way.
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			const int WM_KEYDOWN = 0x100;
			Keys key = (Keys)m.WParam.ToInt32() | ModifierKeys;
			if (m.Msg == WM_KEYDOWN && (key == Keys.Enter || key == Keys.Tab))
				return ProcessDialogKey(key);
			return base.ProcessKeyPreview(ref m);
		}

		private DataGridColumnStyle CurrentColumn()
		{
			if (TableStyles.Count == 0 || CurrentCell.ColumnNumber >= TableStyles[0].GridColumnStyles.Count)
				return null;
			return TableStyles[0].GridColumnStyles[CurrentCell.ColumnNumber];
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int row = HitTest(e.X, e.Y).Row;
			if (row == _toolTipRow)
				return;
			_toolTipRow = row;
			DataView view = DataSource as DataView;
			DataTable table = view != null ? view.Table : DataSource as DataTable;
			string text = string.Empty;
			if (row >= 0 && table != null && ToolTipColumn >= 0 && ToolTipColumn < table.Columns.Count && row < table.Rows.Count)
				text = table.Rows[row][ToolTipColumn].ToString();
			_toolTip.SetToolTip(this, text);
		}
	}
}
