using System.Drawing;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// The band across the top of every VBECS form, with the form's title in it.
	/// </summary>
	public class VbecsLogo : UserControl
	{
		private readonly Label _title = new Label();

		public VbecsLogo()
		{
			BackColor = Color.FromArgb(0, 51, 102);
			_title.Dock = DockStyle.Fill;
			_title.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(_title);
		}

		/// <summary>
		/// The title shown in the band.
		/// </summary>
		public string Title
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = _title.Font = value; }
		}

		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = _title.ForeColor = value; }
		}
	}
}
