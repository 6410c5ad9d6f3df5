using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// The error provider of VBECS forms: it keeps the messages it shows, so they can be read out.
	/// </summary>
	public class VbecsErrorProvider : ErrorProvider
	{
		private readonly Dictionary<Control, string> _errors = new Dictionary<Control, string>();

		/// <summary>
		/// Shows the message beside the control; an empty message clears it.
		/// </summary>
		public void SetVbecsError(Control control, string message)
		{
			SetError(control, message);
			if (string.IsNullOrEmpty(message))
				_errors.Remove(control);
			else
				_errors[control] = message;
		}

		/// <summary>
		/// The messages shown, one sentence each; empty when there are none.
		/// </summary>
		public string GetErrorMessages()
		{
			StringBuilder messages = new StringBuilder();
			foreach (string message in _errors.Values)
				messages.Append(' ').Append(message);
			return messages.ToString();
		}
	}
}
