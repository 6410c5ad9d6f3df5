using System;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Thrown when a split asks for more target units than there are split letters free.
	/// </summary>
	public class NotEnoughSplitSlotsAvailableException : BusinessObjectException
	{
		public NotEnoughSplitSlotsAvailableException(int slotsAvailable)
			: base(String.Format("Only {0} split letters are free for the target units.", slotsAvailable))
		{
		}
	}
}
