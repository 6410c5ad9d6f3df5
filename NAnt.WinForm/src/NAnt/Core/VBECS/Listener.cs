using System;

namespace NAnt.Core.VBECS
{
	/// <summary>
	/// The build logger of the patch window (-logger:NAnt.Core.VBECS.Listener): writes the log as
	/// the default logger does and reports each target as an action to the window's tracker.
	/// </summary>
	public class Listener : DefaultLogger
	{
		public override void TargetStarted(object sender, BuildEventArgs e)
		{
			base.TargetStarted(sender, e);
			WinFormsStub.Tracker.ActionStarted(e.Target.Name);
		}

		/// <summary>
		/// Only a target that succeeded counts as a finished action.
		/// </summary>
		public override void TargetFinished(object sender, BuildEventArgs e)
		{
			base.TargetFinished(sender, e);
			if (e.Exception == null)
				WinFormsStub.Tracker.ActionFinished(e.Target.Name);
		}

		public override void MessageLogged(object sender, BuildEventArgs e)
		{
			base.MessageLogged(sender, e);
			WinFormsStub.Tracker.BuildLogMessage(e.Message);
		}

		public override void BuildFinished(object sender, BuildEventArgs e)
		{
			base.BuildFinished(sender, e);
			WinFormsStub.Tracker.BuildFinished(e.Exception == null ? null : e.Exception.Message);
		}
	}
}
