/*
 * Drives the VBECS base forms and the GUI messenger on a live display. A dialog derived from
 * VbecsBaseForm is shown modally over a shown parent, and the static authorization checks run with
 * no logged-on user. Private static helpers of GuiMessenger and FrmAppMainFormBase are reached by
 * reflection through CallPrivate. Each test creates and disposes its own forms, so no form carries
 * over between tests. The authorization test depends on VbecsBaseForm.ThisUser still being null
 * when it runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.VistALink.Client;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.GUI.Tests
{
	/// <summary>
	/// The base forms as a VBECS screen derives from them (run under Xvfb).
	/// </summary>
	[TestFixture]
	public class BaseFormsTest
	{
		/// <summary>
		/// A screen that answers OK as soon as it is shown.
		/// </summary>
		private class DlgAnswersOk : VbecsBaseForm
		{
			/// <summary>
			/// Set inside OnShown, so the test can tell that the modal loop really displayed the
			/// dialog and did not return early.
			/// </summary>
			public bool WasShown;

			protected override void OnShown(EventArgs e)
			{
				base.OnShown(e);
				WasShown = true;
				// Setting DialogResult on a modal form ends ShowDialog. Posting it with
				// BeginInvoke lets OnShown return first, so the close happens from the running
				// message loop and not in the middle of showing.
				BeginInvoke(new MethodInvoker(delegate { DialogResult = DialogResult.OK; }));
			}
		}

		[Test]
		public void DialogOpensFromItsParentAndClosesWithItsResult()
		{
			// The using blocks dispose both forms even when an assertion throws partway through.
			using (VbecsBaseForm parent = new VbecsBaseForm(false))
			using (DlgAnswersOk dialog = new DlgAnswersOk())
			{
				// The parent is shown first, so the dialog opens over a visible parent.
				parent.Show();
				Assert.AreEqual(DialogResult.OK, dialog.ShowDialogFromLockedParent(parent, false));
				Assert.IsTrue(dialog.WasShown);
				// After opening from the parent, the dialog is expected to carry the parent's
				// BaseLockedFormId.
				Assert.AreEqual(parent.BaseLockedFormId, dialog.BaseLockedFormId);
				parent.Close();
			}
		}

		[Test]
		public void AuthorizationIsRefusedWithNoUser()
		{
			// Precondition for the two checks below: with ThisUser null, both the single-function
			// check and the any-of check must answer false.
			Assert.IsNull(VbecsBaseForm.ThisUser);
			Assert.IsFalse(VbecsBaseForm.IsCurrentUserAuthorizedForFunction(FunctionCode.UseExpiredUnits));
			Assert.IsFalse(VbecsBaseForm.IsCurrentUserAuthorizedForAnyOfFunctions(FunctionCode.UseExpiredUnits, FunctionCode.IssueBagsWithAntigenNEG));
		}

		/// <summary>
		/// Invokes a private static one-argument method by name. A wrong name or wrong binding
		/// flags make GetMethod return null, which ends in a NullReferenceException. An exception
		/// thrown by the method itself arrives wrapped in TargetInvocationException.
		/// </summary>
		private static object CallPrivate(Type type, string method, object argument)
		{
			return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { argument });
		}

		[Test]
		public void EachMessageTypeHasItsTitleIconAndButtons()
		{
			// Each message kind maps to its own title. The confirmation kind gets Yes/No buttons,
			// while the error kind gets a single OK.
			Assert.AreEqual("VBECS - Error", CallPrivate(typeof(GuiMessenger), "GetMessageTitle", StringResourceType.Error));
			Assert.AreEqual("VBECS - Warning", CallPrivate(typeof(GuiMessenger), "GetMessageTitle", StringResourceType.Validation));
			Assert.AreEqual("VBECS - Confirmation", CallPrivate(typeof(GuiMessenger), "GetMessageTitle", StringResourceType.SystemConfirmation));
			Assert.AreEqual(MessageBoxIcon.Error, CallPrivate(typeof(GuiMessenger), "GetMessageBoxIconByMessageType", StringResourceType.SystemError));
			Assert.AreEqual(MessageBoxIcon.Warning, CallPrivate(typeof(GuiMessenger), "GetMessageBoxIconByMessageType", StringResourceType.SystemValidation));
			Assert.AreEqual(MessageBoxButtons.YesNo, CallPrivate(typeof(GuiMessenger), "GetMessageBoxButtonsByMessageType", StringResourceType.SystemConfirmation));
			Assert.AreEqual(MessageBoxButtons.OK, CallPrivate(typeof(GuiMessenger), "GetMessageBoxButtonsByMessageType", StringResourceType.SystemError));
			// A tooltip is no message: it shows the failure text under the failure title.
			StringAssert.Contains("non-message type", (string)CallPrivate(typeof(GuiMessenger), "ExtractMessageBoxStringFromResourceItem", new StrRes.StringResourceItem("Select a unit", StringResourceType.Tooltip)));
		}

		[Test]
		public void DatabaseAndVistALinkErrorsAreRecoverableOthersFatal()
		{
			// IsRecoverableActiveFormException sorts exceptions into two groups. Database
			// connection and VistALink network failures count as recoverable, while an
			// InvalidOperationException does not.
			Type mainFormBase = typeof(FrmAppMainFormBase);
			Assert.IsTrue((bool)CallPrivate(mainFormBase, "IsRecoverableActiveFormException", new SqlConnectionException("down")));
			Assert.IsTrue((bool)CallPrivate(mainFormBase, "IsRecoverableActiveFormException", new VistALinkNetworkErrorException("lost", null)));
			Assert.IsFalse((bool)CallPrivate(mainFormBase, "IsRecoverableActiveFormException", new InvalidOperationException()));
			// IsDbConnectivityError is expected to look through InnerException. The outer
			// Exception is generic, and only its inner SqlConnectionException marks the
			// connectivity error.
			Assert.IsTrue(Utility.IsDbConnectivityError(new Exception("outer", new SqlConnectionException("down"))));
		}
	}
}
