using System;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>A grid's focus change, telling whether Tab caused it.</summary>
	public class VbecsGridEventArgs : EventArgs
	{
		public VbecsGridEventArgs(bool tabKeyPressed)
		{
			TabKeyPressed = tabKeyPressed;
		}

		public bool TabKeyPressed { get; private set; }
	}

	/// <summary>A grid's cell changed.</summary>
	public delegate void CellChangedEventHandler(object sender, EventArgs e);

	/// <summary>A grid's tab was activated: the reagent type it shows.</summary>
	public delegate void TabActivatedEventHandler(object sender, EventArgs e, int reagentTypeId, string reagentTypeName);

	/// <summary>The row version of the record a grid saved changed.</summary>
	public delegate void RowVersionChangedEventHandler(object sender, EventArgs e, byte[] rowVersion);
}
