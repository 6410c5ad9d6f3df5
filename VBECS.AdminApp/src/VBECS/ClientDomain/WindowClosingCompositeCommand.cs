using Prism.Commands;

namespace VBECS.ClientDomain
{
	/// <summary>
	/// Run when the shell closes, with the closing event's arguments: the views register on it
	/// and may cancel the close.
	/// </summary>
	public class WindowClosingCompositeCommand : CompositeCommand
	{
	}
}
