using System;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// Shows the wait cursor until disposed, then the cursor there was before.
	/// </summary>
	public class WaitCursor : IDisposable
	{
		private readonly Cursor _previous = Cursor.Current;

		public WaitCursor()
		{
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = _previous;
		}
	}
}
