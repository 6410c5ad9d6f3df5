using System;
using System.Windows.Forms;

namespace NAnt.WinForm
{
	/// <summary>
	/// A progress bar that moves one step per finished checkpoint and fills when the build
	/// succeeds. Reports come from the build thread and are carried over to the window's thread.
	/// </summary>
	public class VBECSProgressBar : IProgressableItem
	{
		private readonly ProgressBar _progressBar;

		public VBECSProgressBar(ProgressBar progressBar)
		{
			_progressBar = progressBar;
		}

		public void Init(CheckPoint[] checkPoints)
		{
			int count = 0;
			foreach (CheckPoint checkPoint in checkPoints)
				count += 1 + (checkPoint.SubPoints == null ? 0 : checkPoint.SubPoints.Length);
			_progressBar.Minimum = 0;
			_progressBar.Maximum = Math.Max(count, 1);
			_progressBar.Value = 0;
		}

		public void OnActionFinished(string actionPath)
		{
			OnWindowThread(delegate { _progressBar.Value = Math.Min(_progressBar.Value + 1, _progressBar.Maximum); });
		}

		public void OnBuildFinished(bool success)
		{
			if (success)
				OnWindowThread(delegate { _progressBar.Value = _progressBar.Maximum; });
		}

		private void OnWindowThread(MethodInvoker action)
		{
			if (_progressBar.InvokeRequired)
				_progressBar.BeginInvoke(action);
			else
				action();
		}
	}
}
