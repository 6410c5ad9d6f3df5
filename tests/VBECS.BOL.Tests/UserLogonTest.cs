/*
 * Tests the user logon chain and the division-role rules without a database. The role collection
 * is built from a hand-made table of division rows, and logon itself is expected to end in the
 * connection error. Authorization is checked by writing a permissions table and a current division
 * role straight into the user's private fields by reflection. The validity test sets the required
 * values one by one, then breaks the DUZ and e-mail rules.
 */
using System;
using System.Data;
using System.Reflection;
using NUnit.Framework;
using renrelio.vbecs.Common;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.BOL.Tests
{
	/// <summary>
	/// The logon chain of VbecsUser and the division-role rules it rests on.
	/// </summary>
	[TestFixture]
	public class UserLogonTest
	{
		/// <summary>
		/// Three rows cover the cases the effective list tells apart: an active role in an active
		/// division, an inactive role (status X) in an active division, and an active role in an
		/// inactive division.
		/// </summary>
		private static DataTable DivisionsAndRoles()
		{
			DataTable table = new DataTable();
			table.Columns.Add("DivisionCode", typeof(string));
			table.Columns.Add("DivisionName", typeof(string));
			table.Columns.Add("RecordStatusCode", typeof(string));
			table.Columns.Add("UserRoleId", typeof(int));
			table.Columns.Add("UserDivisionRoleRecordStatusCode", typeof(string));
			table.Columns.Add("UserDivisionRoleRowVersion", typeof(byte[]));
			table.Rows.Add("589", "HEARTLAND WEST", "A", (int)UserRoleType.CPRS, "A", new byte[8]);
			table.Rows.Add("589A4", "HEARTLAND EAST", "A", (int)UserRoleType.Supervisor, "X", new byte[8]);
			table.Rows.Add("600", "CLOSED", "X", (int)UserRoleType.Supervisor, "A", new byte[8]);
			return table;
		}

		[Test]
		public void LogonReachesTheDatabaseAndEndsInItsConnectionError()
		{
			Assert.Throws<SqlConnectionException>(delegate { VbecsUser.LogonToVbecs(); });
		}

		[Test]
		public void EffectiveDivisionsAreTheActiveRolesInActiveDivisions()
		{
			VbecsUserDivisionRolesCollection roles = new VbecsUserDivisionRolesCollection(DivisionsAndRoles());

			// All three rows count as divisions, but only 589 has both its division and its role
			// active, so it is the single effective one.
			Assert.AreEqual(3, roles.AllDivisions.Count);
			Assert.AreEqual(1, roles.EffectiveDivisions.Count);
			Assert.AreEqual("589", roles.EffectiveDivisions[0].DivisionCode);
			Assert.IsFalse(roles.IsDirty);

			// Activating the role in 589A4 makes it effective because its division is active, and
			// the change marks the collection dirty.
			roles["589A4"].IsActive = true;
			Assert.AreEqual(2, roles.EffectiveDivisions.Count);
			Assert.IsTrue(roles.IsDirty);
			// With 589 deactivated, 589A4 is the only effective division left, so it moves to
			// index 0.
			roles["589"].IsActive = false;
			Assert.AreEqual("589A4", roles.EffectiveDivisions[0].DivisionCode);

			// Division 600 already has a role in the collection, so adding a second role for it is
			// refused.
			Assert.Throws<ArgumentException>(delegate { roles.Add(new VbecsUserDivisionRole(roles["600"].Division)); });
		}

		[Test]
		public void AuthorizationFollowsTheRoleAndFunctionsOfTheCurrentDivision()
		{
			VbecsUser user = new VbecsUser();
			user.UserNTLoginID = "o'brien";
			// A fresh user is not authorized even for the None role.
			Assert.IsFalse(user.IsAuthorized(UserRoleType.None));

			// What LogonToDivision reads from the database: the division's role and the user's functions.
			DataTable permissions = new DataTable();
			permissions.Columns.Add("RoleFunctionId", typeof(int));
			permissions.Columns.Add("VbecsUserId", typeof(string));
			permissions.Columns.Add("DivisionCode", typeof(string));
			permissions.Rows.Add((int)FunctionCode.UseExpiredUnits, "O'BRIEN", "589");
			permissions.Rows.Add((int)FunctionCode.IssueBagsWithAntigenNEG, "O'BRIEN", "589A4");
			// Setting the private fields lets the checks run without LogonToDivision and its
			// database read; the second row belongs to another division.
			typeof(VbecsUser).GetField("_vbecsUserPermissions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(user, permissions);
			typeof(VbecsUser).GetField("_currentDivisionRole", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(user, new VbecsUserDivisionRolesCollection(DivisionsAndRoles())["589"]);

			// Only function rows of the current division, 589, count: UseExpiredUnits is granted
			// and the 589A4 function is not, although the rows carry the login in upper case.
			Assert.IsTrue(user.IsAuthorizedForFunction(FunctionCode.UseExpiredUnits));
			Assert.IsFalse(user.IsAuthorizedForFunction(FunctionCode.IssueBagsWithAntigenNEG));
			// The division's role is CPRS, yet Supervisor is expected to pass and UserAdmin to
			// fail, so the check is not a plain equality of roles.
			Assert.IsTrue(user.IsAuthorized(UserRoleType.Supervisor));
			Assert.IsFalse(user.IsAuthorized(UserRoleType.UserAdmin));
		}

		[Test]
		public void NewUserIsInvalidUntilItsRequiredValuesAreGiven()
		{
			VbecsUser user = new VbecsUser();
			Assert.IsFalse(user.IsValid);
			// The broken rules are collected under the VbecsUser rule set name.
			StringAssert.Contains("The VistA DUZ is required.", user.GetBrokenRulesMessage("VbecsUser"));

			user.UserNTLoginID = "amoss";
			user.UserName = "Anna Moss";
			user.UserDuz = "53311";
			user.VistAUserName = "MOSS,ANNA";
			// Initials are trimmed and upper-cased when set, so " am " reads back as "AM".
			user.UserInitials = " am ";
			Assert.IsTrue(user.IsValid);
			Assert.AreEqual("AM", user.UserInitials);

			// A DUZ containing a letter and this e-mail value each break their own rule, and both
			// appear in one message.
			user.UserDuz = "53A11";
			user.UserEmail = "anna.moss";
			Assert.IsFalse(user.IsValid);
			StringAssert.Contains("User Duz Invalid", user.GetBrokenRulesMessage("VbecsUser"));
			StringAssert.Contains("User Email Invalid", user.GetBrokenRulesMessage("VbecsUser"));
			// Copying an invalid user into a row of the user template table is refused with a
			// business object exception.
			Assert.Throws<BusinessObjectException>(delegate { user.LoadDataRowFromThis(DAL.VbecsUser.GetUserTemplateDataTable().NewRow()); });
		}
	}
}
