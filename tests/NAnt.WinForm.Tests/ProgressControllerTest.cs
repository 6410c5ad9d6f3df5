/*
 * Runs the test build file through WinFormsStub with the Listener logger and feeds what the
 * listener reports into a ProgressController, then checks the order in which checkpoints finish.
 * Recorder plays both ends of that path. As the tracker it receives the build's messages and
 * forwards them to its Controller, and as a progressable item registered on that controller it
 * records the actions and the build result the controller reports back.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NAnt.Core.VBECS;
using NUnit.Framework;

namespace NAnt.WinForm.Tests
{
	/// <summary>
	/// A build run through WinFormsStub with the Listener logger, followed by a ProgressController.
	/// </summary>
	[TestFixture]
	public class ProgressControllerTest
	{
		/// <summary>
		/// Controller must be assigned before the build starts, since ActionStarted and
		/// ActionFinished call it directly.
		/// </summary>
		private sealed class Recorder : IProgressableItem, IWorkingProcessTracker
		{
			public readonly List<string> Finished = new List<string>();
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public ProgressController Controller;
			public bool? Success;

			public void Init(CheckPoint[] checkPoints) { }
			public void OnActionFinished(string actionPath) { Finished.Add(actionPath); }
			public void OnBuildFinished(bool success) { Success = success; }

			public void ActionStarted(string msg) { Controller.OnActionStarted(msg); }
			public void ActionFinished(string msg) { Controller.OnActionFinished(msg); }
			/// <summary>
			/// A null error counts as success; Done is set only after the controller has been told,
			/// so the test reads Success after it is stored.
			/// </summary>
			public void BuildFinished(string error) { Controller.OnBuildFinished(error == null); Done.Set(); }
			public void BuildLogMessage(string msg) { }
			public System.IntPtr GetParentFormHandler() { return System.IntPtr.Zero; }
			public object GetParentControl() { return null; }
		}

		[Test]
		public void CheckpointsAreMarkedAsTheListenerReportsTargets()
		{
			SubCheckPoint files = new SubCheckPoint();
			files.ID = "deploy-files";
			CheckPoint prepare = new CheckPoint();
			prepare.ID = "prepare";
			CheckPoint deploy = new CheckPoint();
			deploy.ID = "deploy";
			deploy.SubPoints = new SubCheckPoint[] { files };

			Recorder recorder = new Recorder();
			// The first argument is the target name; prepare and deploy are the checkpoints, and
			// deploy carries the one sub-checkpoint.
			recorder.Controller = new ProgressController("deploy", new CheckPoint[] { prepare, deploy });
			recorder.Controller.AddItem(recorder);

			string buildFile = Path.Combine(Path.GetDirectoryName(typeof(ProgressControllerTest).Assembly.Location), "test-patch.build");
			WinFormsStub.WinFormStubMain(new string[] { "-logger:NAnt.Core.VBECS.Listener", "-D:Target.Dir=t", "-D:Mode=m", "-D:Extra.Value=e", "deploy", "-buildfile:" + buildFile }, recorder);

			// The build finishes asynchronously; the wait gives up after 30 seconds.
			Assert.IsTrue(recorder.Done.WaitOne(30000), "the build did not finish");
			// A sub-checkpoint is reported as its parent's ID, a bar and its own ID, and it
			// finishes before its parent does.
			CollectionAssert.AreEqual(new string[] { "prepare", "deploy|deploy-files", "deploy" }, recorder.Finished);
			Assert.IsTrue(recorder.Success.Value);
			Assert.IsTrue(files.Processed);
		}
	}
}
