using System;

namespace NAnt.Core.VBECS
{
	/// <summary>
	/// Follows a build that runs within the patch window: the actions (targets) that start and
	/// finish, the log, and the end of the build.
	/// </summary>
	public interface IWorkingProcessTracker
	{
		void ActionStarted(string msg);
		void ActionFinished(string msg);
		/// <summary>
		/// The build ended; the error is null where it succeeded.
		/// </summary>
		void BuildFinished(string error);
		void BuildLogMessage(string msg);
		IntPtr GetParentFormHandler();
		object GetParentControl();
	}
}
