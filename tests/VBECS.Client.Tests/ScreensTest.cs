/*
 * Drives the client's Windows Forms screens under an X display and without a database. Helpers
 * reach private fields, handlers and protected On methods by reflection, and each test checks how
 * a screen reacts to input, with database reads expected to fail with the connection error. One
 * test starts the whole client under mono, answers its message box through xdotool, and checks the
 * exit code and the log.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using renrelio.vbecs.BOL;
using renrelio.vbecs.ExceptionManagement;
using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.GUI.Tests
{
	/// <summary>
	/// The client's start and its screens as the client creates them (under Xvfb).
	/// </summary>
	[TestFixture]
	public class ScreensTest
	{
		/// <summary>
		/// GetField gives null for an unknown name, so a misspelt field surfaces as a
		/// NullReferenceException.
		/// </summary>
		private static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Invokes a private handler with the usual sender and EventArgs pair, passing the form
		/// itself as the sender.
		/// </summary>
		private static void Call(object form, string method)
		{
			form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		private static void Set(object form, string name, object value)
		{
			form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
		}

		/// <summary>
		/// Invokes a protected OnX method such as OnLoad or OnLeave, which raises the event to its
		/// handlers as the control would; reflection wraps any exception in
		/// TargetInvocationException.
		/// </summary>
		private static void Raise(Control control, string onEvent)
		{
			control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Runs a command and returns its trimmed standard output; reading to the end before
		/// WaitForExit keeps a full pipe from blocking the child.
		/// </summary>
		private static string Run(string file, string arguments)
		{
			using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output.Trim();
			}
		}

		[Test]
		public void StartWithoutDatabaseShowsTheConnectivityMessageAndExitsWithOne()
		{
			string folder = Path.GetDirectoryName(typeof(ScreensTest).Assembly.Location);
			// Deleting the old log means the final check sees only this run's entries.
			File.Delete(Path.Combine(folder, "VBECS.log"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "VBECS.exe") { WorkingDirectory = folder, UseShellExecute = false };
			// MONO_IOMAP=all makes mono match file paths regardless of case and separator style.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process vbecs = Process.Start(start))
			{
				// The connectivity message box and the main window are both titled VBECS; Return
				// answers the box.
				string windows = string.Empty;
				// Polls every half second for up to 60 tries, about 30 seconds, and stops once a
				// window titled exactly VBECS appears or the client exits.
				for (int i = 0; i < 60 && windows.Length == 0 && !vbecs.HasExited; i++)
				{
					Thread.Sleep(500);
					// xdotool prints one window id per line, and the anchored pattern skips titles
					// that merely contain VBECS.
					windows = Run("xdotool", "search --name \"^VBECS$\"");
				}
				Assert.IsNotEmpty(windows, "no message box");
				Thread.Sleep(1000);
				// Every matching window gets Return, because the box cannot be told apart from the
				// main window by its title.
				foreach (string window in windows.Split('\n'))
					Run("xdotool", "key --window " + window + " Return");
				Assert.IsTrue(vbecs.WaitForExit(30000));
				// The failed start must end with exit code 1, and the log must name the connection
				// exception.
				Assert.AreEqual(1, vbecs.ExitCode);
			}
			StringAssert.Contains("SqlConnectionException", File.ReadAllText(Path.Combine(folder, "VBECS.log")));
		}

		[Test]
		public void LabelVerificationOverrideListsTheMismatchesAndHoldsOkUntilAComment()
		{
			// The load reads comments for the logged-on division, so the division code is set
			// first.
			Common.LogonUser.LogonUserDivisionCode = "589";
			using (DlgLabelVerificationOverride dialog = new DlgLabelVerificationOverride())
			{
				// Loading reads the division's label-verification comments from the database.
				TargetInvocationException load = Assert.Throws<TargetInvocationException>(delegate { Raise(dialog, "OnLoad"); });
				// Reflection wraps the handler's failure, so the connection error is the inner
				// exception, and the mismatch text is in place despite the failed load.
				Assert.IsInstanceOf<SqlConnectionException>(load.InnerException);
				StringAssert.Contains("Unit ID entered does not match Unit ID on record.", Field<TextBox>(dialog, "txtMessage").Text);
				VbecsButton ok = Field<VbecsButton>(dialog, "btnOK");
				Assert.AreEqual("&OK", ok.Text);
				Assert.IsFalse(ok.EnabledButton);
				// While EnabledButton is false, a click leaves DialogResult at None and the dialog
				// stays open.
				ok.PerformClick();
				Assert.AreEqual(DialogResult.None, dialog.DialogResult);
				Assert.IsNotNull(Field<PictureBox>(dialog, "picWarning").Image);

				// Choosing a comment and typing a detail enables OK, and Comment joins the two as
				// "choice: detail".
				Field<ComboBoxLookup>(dialog, "cmbComment").Text = "Label reprinted";
				Field<TextBox>(dialog, "txtComment").Text = "old label torn";
				Assert.IsTrue(ok.EnabledButton);
				Assert.AreEqual("Label reprinted: old label torn", dialog.Comment);
			}
		}

		[Test]
		public void MaintainDivisionRefusesValuesOutOfRange()
		{
			// One division row, with the refresh rate held as text and the alerts flag as bool.
			DataTable divisions = new DataTable();
			foreach (string column in new[] { "DivisionCode", "DivisionName", "RecordStatusCode", "IconRefreshRate" })
				divisions.Columns.Add(column);
			divisions.Columns.Add("IconAlertsIndicator", typeof(bool));
			divisions.Rows.Add("589", "HEARTLAND WEST", "A", "60", true);

			using (DlgMaintainDivision dialog = new DlgMaintainDivision(new Division(divisions.Rows[0])))
			{
				// Showing the dialog creates its handles and runs its load before the controls are
				// inspected.
				dialog.Show();
				VbecsButton ok = Field<VbecsButton>(dialog, "btnOK");
				Assert.IsFalse(ok.EnabledButton, "nothing changed yet");

				// 5 lies below the 30 to 600 range, so leaving the box records the range error,
				// and hovering over OK keeps it disabled.
				Field<NumericUpDown>(dialog, "updRefreshRate").Value = 5;
				Call(dialog, "updRefreshRate_Leave");
				StringAssert.Contains("The icon refresh rate must be between 30 and 600.", Field<VbecsErrorProvider>(dialog, "errError").GetErrorMessages());
				Call(dialog, "btnOK_MouseHover");
				Assert.IsFalse(ok.EnabledButton);

				// Leaving the box with a good value enables OK at once, without a hover.
				Field<NumericUpDown>(dialog, "updRefreshRate").Value = 120;
				// Here Leave is raised on the control itself, so the dialog's own event wiring is
				// exercised rather than the handler alone.
				Raise(Field<NumericUpDown>(dialog, "updRefreshRate"), "OnLeave");
				Assert.IsTrue(ok.EnabledButton);
			}
		}

		[Test]
		public void WorkupBuildsItsTabsAndTakesASpecimenOnlyWhenItsChecksAndRulesHold()
		{
			DataTable orderedTests = new DataTable();
			foreach (string column in new[] { "OrderedTestGuid", "PatientOrderGuid", "PatientGuid" })
				orderedTests.Columns.Add(column, typeof(Guid));
			foreach (string column in new[] { "PatientFirstName", "PatientMiddleName", "PatientLastName", "PatientNameSuffix", "PatientSsn" })
				orderedTests.Columns.Add(column);
			orderedTests.Rows.Add(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), "JOHN", "Q", "DOE", "", "123456789");

			using (FrmTransfusionReactionWorkup workup = new FrmTransfusionReactionWorkup(new OrderedTest(orderedTests.Rows[0])))
			{
				TabControl tabs = Field<TabControl>(workup, "tabTRW");
				Assert.AreEqual(new[] { "Specimen Checks", "Implicated Units", "Symptoms", "Serologic Tests" },
					new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text, tabs.TabPages[3].Text });
				// The workup takes its record lock under the TransfusionReactionWorkup lock
				// function.
				Assert.AreEqual(Common.LockFunctions.TransfusionReactionWorkup, workup.LockController.LockFunction);

				// The workup as its load leaves it for a new one (read from the database there).
				Common.LogonUser.LogonUserDivisionCode = "589";
				// GetUninitializedObject skips every constructor, and only the base business
				// object's constructor is then run on the object, so it holds base state but
				// nothing read from the database.
				PatientTransfusionReaction reaction = (PatientTransfusionReaction)FormatterServices.GetUninitializedObject(typeof(PatientTransfusionReaction));
				typeof(BaseBusinessObject).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(reaction, null);
				Set(workup, "_patientTransfusionReaction", reaction);
				Specimen pre = new Specimen(Guid.Empty);
				Set(workup, "_preSpecimen", pre);
				// The rules are set by calling the private method, as the load would.
				workup.GetType().GetMethod("SetPreSpecimenBrokenRules", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(workup, null);

				RadioButton available = Field<RadioButton>(workup, "rdoPreTransfusionAvailable");
				RadioButton clericalOK = Field<RadioButton>(workup, "rdoPreClericalCheckOK");
				// Both pre-transfusion checks pass and the post-transfusion specimen is marked
				// unavailable with a comment, so only the specimen UID holds OK back.
				available.Checked = clericalOK.Checked = true;
				Assert.IsTrue(available.Checked && clericalOK.Checked);
				Field<ComboBoxLookup>(workup, "cmbPostComment").Items.Add("Not drawn");
				Field<ComboBoxLookup>(workup, "cmbPostComment").SelectedIndex = 0;
				Field<RadioButton>(workup, "rdoPostTransfusionNotAvailable").Checked = true;
				VbecsButton specimenOK = Field<VbecsButton>(workup, "btnSpecimenOK");
				Assert.IsFalse(specimenOK.EnabledButton, "no specimen UID");

				// The specimen of a typed UID is looked up in the database; until one is found the
				// specimen's rule stays broken.
				Assert.Throws<SqlConnectionException>(delegate { Field<TextBox>(workup, "txtPreSpecimenUID").Text = "0589301012"; });
				// Typing the UID starts a database lookup that fails, so the rule stays broken and
				// OK stays disabled.
				Assert.IsFalse(specimenOK.EnabledButton);
				pre.RuleBroken("SpecimenUidNotSet", false);
				// Clearing SpecimenUidNotSet on the specimen by hand is enough to enable OK, so
				// the button follows the specimen's rules.
				Assert.IsTrue(specimenOK.EnabledButton);
			}
		}

		[Test]
		public void ReportCriteriaRefuseAnEndDateBeforeTheStartDate()
		{
			using (DlgProlongedTransfusionReportCriteria criteria = new DlgProlongedTransfusionReportCriteria())
			{
				// Showing the dialog runs its load, so the pickers and the button are live.
				criteria.Show();
				Field<DateTimePicker>(criteria, "dtpStartDate").Value = new DateTime(2026, 12, 10);
				// An end date nine days before the start makes OK refuse to close the dialog and
				// record the error.
				Field<DateTimePicker>(criteria, "dtpEndDate").Value = new DateTime(2026, 12, 1);
				Field<VbecsButton>(criteria, "btnOK").PerformClick();

				Assert.AreNotEqual(DialogResult.OK, criteria.DialogResult);
				StringAssert.Contains("End Date Before Start Date", Field<VbecsErrorProvider>(criteria, "errError").GetErrorMessages());

				// An end after the start clears the refusal, and the next click closes the dialog
				// with OK.
				Field<DateTimePicker>(criteria, "dtpEndDate").Value = new DateTime(2026, 12, 12);
				Field<VbecsButton>(criteria, "btnOK").PerformClick();
				Assert.AreEqual(DialogResult.OK, criteria.DialogResult);
			}
		}
	}
}
