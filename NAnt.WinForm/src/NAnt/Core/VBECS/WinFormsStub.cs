using System;
using System.Threading;

namespace NAnt.Core.VBECS
{
	/// <summary>
	/// Runs a NAnt build within the patch window's process, on a thread of its own, with the
	/// window's tracker following it through the Listener logger.
	/// </summary>
	public sealed class WinFormsStub
	{
		public delegate void WorkingProcessFinishDelegate(Exception ex);

		/// <summary>
		/// Raised on the build thread when the build has ended; the exception is null unless the
		/// build host itself failed.
		/// </summary>
		public static event WorkingProcessFinishDelegate WorkingProcessFinish;

		private static IWorkingProcessTracker _tracker;

		private WinFormsStub() {}

		/// <summary>
		/// The tracker of the build that runs now.
		/// </summary>
		internal static IWorkingProcessTracker Tracker
		{
			get { return _tracker; }
		}

		/// <summary>
		/// Starts the build of the NAnt command line and returns at once.
		/// </summary>
		public static void WinFormStubMain(string[] args, IWorkingProcessTracker tracker)
		{
			if (args == null)
				throw new ArgumentNullException("args");
			if (tracker == null)
				throw new ArgumentNullException("tracker");

			_tracker = tracker;
			Thread buildThread = new Thread(delegate()
			{
				Exception error = null;
				try
				{
					ConsoleDriver.Main(args);
				}
				catch (Exception e)
				{
					error = e;
				}

				WorkingProcessFinishDelegate finished = WorkingProcessFinish;
				if (finished != null)
					finished(error);
			});
			buildThread.IsBackground = true;
			buildThread.Start();
		}
	}
}
