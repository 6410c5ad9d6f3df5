using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// A text column of VbecsDataGrid whose Enter key the grid traps: with ProcessAcross the grid
	/// asks its host for the next cell, without it the cursor stays.
	/// </summary>
	public class DataGridKeyTrapTextBoxColumn : DataGridTextBoxColumn
	{
		public DataGridKeyTrapTextBoxColumn()
		{
			ProcessAcross = true;
		}

		public bool ProcessAcross { get; set; }
	}
}
