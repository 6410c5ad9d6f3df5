// Stand-in for MessageBoxExLib: a modal message box with a caption, a text, an icon and buttons
// of one's own; a button with a click handler runs it and leaves the box open, any other closes
// the box and gives its value. Written from the project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MessageBoxExLib
{
	public enum MessageBoxExIcon
	{
		None,
		Information,
		Warning,
		Error,
		Question
	}

	public class MessageBoxExButton
	{
		public string Text { get; set; }

		/// <summary>
		/// What Show returns when this button closes the box.
		/// </summary>
		public string Value { get; set; }

		public string HelpText { get; set; }

		/// <summary>
		/// Run on a click instead of closing the box.
		/// </summary>
		public EventHandler OnClickDelegate { get; set; }
	}

	public class MessageBoxEx
	{
		private readonly List<MessageBoxExButton> _buttons = new List<MessageBoxExButton>();

		public string Caption { get; set; }

		public string Text { get; set; }

		public MessageBoxExIcon Icon { get; set; }

		public void AddButton(MessageBoxExButton button)
		{
			if (button == null)
				throw new ArgumentNullException("button");
			_buttons.Add(button);
		}

		public void AddButton(string text, string value)
		{
			MessageBoxExButton button = new MessageBoxExButton();
			button.Text = text;
			button.Value = value;
			AddButton(button);
		}

		/// <summary>
		/// Shows the box modally over the owner.
		/// </summary>
		/// <returns>The value of the button that closed it; null where it was closed otherwise.</returns>
		public string Show(IWin32Window owner)
		{
			string result = null;
			using (Form form = new Form())
			{
				form.Text = Caption;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = form.MaximizeBox = false;
				form.ClientSize = new Size(420, 160);

				Label label = new Label();
				label.Text = (Icon == MessageBoxExIcon.None ? String.Empty : Icon + ": ") + Text;
				label.SetBounds(12, 12, 396, 100);
				form.Controls.Add(label);

				ToolTip toolTip = new ToolTip();
				int right = form.ClientSize.Width - 12;
				for (int i = _buttons.Count - 1; i >= 0; i--)
				{
					MessageBoxExButton buttonSpec = _buttons[i];
					Button button = new Button();
					button.Text = buttonSpec.Text;
					button.SetBounds(right - 110, 120, 110, 28);
					right -= 120;
					toolTip.SetToolTip(button, buttonSpec.HelpText);
					button.Click += delegate(object sender, EventArgs e)
					{
						if (buttonSpec.OnClickDelegate != null)
							buttonSpec.OnClickDelegate(sender, e);
						else
						{
							result = buttonSpec.Value;
							form.Close();
						}
					};
					form.Controls.Add(button);
				}

				form.ShowDialog(owner);
			}
			return result;
		}
	}

	public static class MessageBoxExManager
	{
		/// <summary>
		/// Creates a message box; the name is the real library's handle for it and is not kept here.
		/// </summary>
		public static MessageBoxEx CreateMessageBox(string name)
		{
			return new MessageBoxEx();
		}
	}
}
