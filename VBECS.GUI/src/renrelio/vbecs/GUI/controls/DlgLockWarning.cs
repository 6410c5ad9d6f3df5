using System;
using System.Windows.Forms;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Warns that the form's record locks are about to expire and counts the seconds down: OK
	/// keeps them, Cancel (or the end of the count) lets them go.
	/// </summary>
	public class DlgLockWarning : VbecsBaseForm
	{
		private readonly Label _message = new Label();
		private readonly Timer _countdown = new Timer();
		private int _secondsLeft;

		public DlgLockWarning(int secondsLeft, LockFunctions lockFunction) : base(false)
		{
			_secondsLeft = secondsLeft;
			Text = "VBECS - Lock Warning";
			ClientSize = new System.Drawing.Size(360, 150);
			_message.SetBounds(12, 40, 336, 60);
			Controls.Add(_message);
			Button ok = new Button { Text = "&OK", DialogResult = DialogResult.OK };
			ok.SetBounds(180, 110, 75, 25);
			Button cancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
			cancel.SetBounds(270, 110, 75, 25);
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ShowRemaining();

			_countdown.Interval = 1000;
			_countdown.Tick += delegate
			{
				_secondsLeft--;
				ShowRemaining();
				if (_secondsLeft <= 0)
				{
					_countdown.Stop();
					DialogResult = DialogResult.Cancel;
				}
			};
			_countdown.Start();
		}

		private void ShowRemaining()
		{
			_message.Text = String.Format("Your locks on the records of this screen expire in {0} seconds. Click OK to keep them.", _secondsLeft);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_countdown.Dispose();
			base.Dispose(disposing);
		}
	}
}
