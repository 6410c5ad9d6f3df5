using System;
using System.Drawing;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// A button that can look disabled while it still shows its tooltip (which says why it is
	/// disabled): with EnabledButton false it is greyed and ignores clicks.
	/// </summary>
	public class VbecsButton : Button
	{
		private readonly ToolTip _toolTip = new ToolTip();
		private bool _enabledButton = true;

		public bool EnabledButton
		{
			get { return _enabledButton; }
			set
			{
				_enabledButton = value;
				ForeColor = value ? SystemColors.ControlText : SystemColors.GrayText;
			}
		}

		public void SetToolTip(string toolTip)
		{
			_toolTip.SetToolTip(this, toolTip);
		}

		public string GetToolTip()
		{
			return _toolTip.GetToolTip(this);
		}

		protected override void OnClick(EventArgs e)
		{
			if (_enabledButton)
				base.OnClick(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
