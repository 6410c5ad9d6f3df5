/*
 * Starts the main window on a thread of its own, with command-line arguments planted through
 * reflection, then checks which action tabs it shows and what a started action writes back. SetUp
 * returns only after the form's Shown event fires, so tests touch the form only once its message
 * loop is running. Every read of controls that must happen on the window thread goes through
 * Invoke, and TearDown closes the form the same way and joins the thread. Private fields and the
 * click handler are reached by name with the Private flags, so renaming them in MainForm breaks
 * these tests at run time rather than at compile time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace NAnt.WinForm.Tests
{
	/// <summary>
	/// The patch window of the test config, run on a window thread of its own under Xvfb.
	/// </summary>
	[TestFixture]
	public class MainFormTest
	{
		/// <summary>
		/// Covers both instance and static non-public members, because args_ is read as static with
		/// a null target while the other fields belong to the form instance.
		/// </summary>
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		private MainForm _form;
		private Thread _windowThread;

		[SetUp]
		public void SetUp()
		{
			// Relative names such as the log file and the build file resolve against the test
			// assembly's folder, so the working directory is moved there first.
			Environment.CurrentDirectory = Path.GetDirectoryName(typeof(MainFormTest).Assembly.Location);
			// A log left by an earlier run could let the final log assertion pass on stale text;
			// File.Delete does nothing when the file is absent.
			File.Delete("winform-test.log");
			// args_ is static and is set before the form is constructed below, so the form starts
			// with exactly these two arguments.
			typeof(MainForm).GetField("args_", Private).SetValue(null, new string[] { "-buildfile:test-patch.build", "-D:Extra.Value=7" });

			ManualResetEvent shown = new ManualResetEvent(false);
			// The form must be created on the thread that runs its message loop, so construction,
			// the Shown hook and Application.Run all happen inside this delegate; _form is
			// assigned here and read by the test thread only after the event proves it is set.
			_windowThread = new Thread(delegate()
			{
				_form = new MainForm();
				_form.Shown += delegate { shown.Set(); };
				Application.Run(_form);
			});
			// A Windows Forms UI thread needs a single-threaded apartment, and the state has to be
			// set before Start.
			_windowThread.SetApartmentState(ApartmentState.STA);
			_windowThread.Start();
			// Fails the setup after 30 seconds instead of hanging when the window never appears.
			Assert.IsTrue(shown.WaitOne(30000), "the window did not show");
		}

		[TearDown]
		public void TearDown()
		{
			// Close has to run on the window thread; closing the main form ends Application.Run,
			// which lets the thread finish so it can be joined.
			_form.Invoke(new MethodInvoker(_form.Close));
			_windowThread.Join(30000);
		}

		/// <summary>
		/// Reads a non-public field of the current form by name and casts it; a misspelled name
		/// makes GetField return null, and the call then throws NullReferenceException.
		/// </summary>
		private T Field<T>(string name)
		{
			return (T)typeof(MainForm).GetField(name, Private).GetValue(_form);
		}

		/// <summary>
		/// Depth-first search that returns the first control of type T, visiting each child and all
		/// of its descendants before the next sibling; returns null when none matches.
		/// </summary>
		private T FindControl<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control as T ?? FindControl<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		[Test]
		public void OnlyEnabledActionsNotForAdministratorsGetATab()
		{
			TabControl tabs = Field<TabControl>("ActionsTab");

			Assert.AreEqual(1, tabs.TabPages.Count);
			Assert.AreEqual("Deploy", tabs.TabPages[0].Text);
			PropertyTable values = (PropertyTable)FindControl<PropertyGrid>(tabs.TabPages[0]).SelectedObject;
			// The information value comes from the build file's property of its ID.
			Assert.AreEqual("2.5", values["Version"]);
			// An editable text without a value starts empty.
			Assert.AreEqual(string.Empty, values["Note"]);
		}

		[Test]
		public void StartRunsTheActionWithTheGridValuesAndMarksEveryCheckpoint()
		{
			TabPage tab = Field<TabControl>("ActionsTab").TabPages[0];
			PropertyTable values = (PropertyTable)FindControl<PropertyGrid>(tab).SelectedObject;
			values["Target Folder"] = "deploy-here";

			// The click handler is run on the window thread through reflection, with a null sender
			// and empty event arguments.
			_form.Invoke(new MethodInvoker(delegate { typeof(MainForm).GetMethod("StartBtn_Click", Private).Invoke(_form, new object[] { null, EventArgs.Empty }); }));
			// The finish message is a second visible form; its label text is read on its own
			// thread before it is closed, which lets the run go on.
			Form finishMessage = WaitForMessageBox();
			string finishText = (string)finishMessage.Invoke(new Func<string>(delegate { return FindControl<Label>(finishMessage).Text; }));
			finishMessage.Invoke(new MethodInvoker(finishMessage.Close));
			// isRunning_ is polled at most 300 times every 100 ms, about 30 seconds, so the
			// argument and log checks run after the action has stopped.
			for (int i = 0; i < 300 && Field<bool>("isRunning_"); i++)
				Thread.Sleep(100);

			StringAssert.Contains("The VBECS Patch process completed successfully.", finishText);
			// args_ is expected to hold the grid value and the mode as -D definitions first, then
			// the original extra definition, the logger, the log file, the framework and the
			// target, with the build file last.
			CollectionAssert.AreEqual(new string[] { "-D:Target.Dir=deploy-here", "-D:Mode=Quick", "-D:Extra.Value=7",
				"-logger:NAnt.Core.VBECS.Listener", "-l:winform-test.log", "-t:net-1.1", "deploy", "-buildfile:test-patch.build" },
				(string[])typeof(MainForm).GetField("args_", Private).GetValue(null));
			StringAssert.Contains("target=deploy-here mode=Quick extra=7", File.ReadAllText("winform-test.log"));

			TreeView tree = FindControl<VBECSPatchTreeView>(tab);
			ProgressBar bar = FindControl<ProgressBar>(tab);
			// The tree and the progress bar are read on the window thread; a full bar means Value
			// has reached Maximum.
			_form.Invoke(new MethodInvoker(delegate
			{
				Assert.AreEqual("[x] Prepare", tree.Nodes[0].Text);
				Assert.AreEqual("[x] Deploy", tree.Nodes[1].Text);
				Assert.AreEqual("[x] Files", tree.Nodes[1].Nodes[0].Text);
				Assert.AreEqual(bar.Maximum, bar.Value);
			}));
		}

		private Form WaitForMessageBox()
		{
			for (int i = 0; i < 300; i++)
			{
				Form box = (Form)_form.Invoke(new Func<Form>(delegate
				{
					foreach (Form open in Application.OpenForms)
						if (open != _form && open.Visible)
							return open;
					return null;
				}));
				if (box != null)
					return box;
				Thread.Sleep(100);
			}
			Assert.Fail("no message appeared");
			return null;
		}
	}
}
