using System;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// What a form tells the main form's status bar.
	/// </summary>
	public enum VbecsStatus
	{
		Ready,
		Working,
		Error
	}

	/// <summary>
	/// A form's status change.
	/// </summary>
	public class VbecsStatusEventArgs : EventArgs
	{
		public VbecsStatusEventArgs(VbecsStatus status)
		{
			Status = status;
		}

		public VbecsStatus Status { get; private set; }
	}
}
