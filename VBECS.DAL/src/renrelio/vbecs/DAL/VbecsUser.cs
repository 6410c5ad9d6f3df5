using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// VBECS users, their division roles and the functions their roles grant.
	/// </summary>
	public class VbecsUser
	{
		/// <summary>
		/// The user of the login id (one row, or none); with defaultUser the shared default
		/// user's record is asked for.
		/// </summary>
		public static DataTable GetRequireVbecsUser(string vbecsUserId, bool defaultUser)
		{
			return StoredProcedure.GetDataTable("dbo.spGetVbecsUser",
				StoredProcedure.MakeParameter("@vbecsuserid", vbecsUserId),
				StoredProcedure.MakeParameter("@defaultuserindicator", defaultUser));
		}

		/// <summary>
		/// The user's row; null when the login id names no user.
		/// </summary>
		public static DataRow GetCheckForVbecsUser(string vbecsUserId)
		{
			DataTable user = GetRequireVbecsUser(vbecsUserId, false);
			return user.Rows.Count == 0 ? null : user.Rows[0];
		}

		/// <summary>
		/// One row per division the user has a role in: the division's columns with the role's
		/// (UserRoleId, UserRoleName, UserDivisionRoleRecordStatusCode, UserDivisionRoleRowVersion).
		/// </summary>
		public static DataTable GetVbecsUserDivisionsAndRoles(string vbecsUserId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetVbecsUserDivisionsAndRoles", StoredProcedure.MakeParameter("@vbecsuserid", vbecsUserId));
		}

		/// <summary>
		/// The functions the user's roles grant, per division (VbecsUserId, DivisionCode, RoleFunctionId).
		/// </summary>
		public static DataTable GetVbecsUserPermissions(string vbecsUserId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetVbecsUserPermissions", StoredProcedure.MakeParameter("@vbecsuserid", vbecsUserId));
		}

		public static DataTable GetAllUsers()
		{
			return StoredProcedure.GetDataTable("dbo.spGetVbecsUsers");
		}

		/// <summary>
		/// The functions of the role.
		/// </summary>
		public static DataTable GetUserRolesList(int userRoleId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetUserRoleFunctions", StoredProcedure.MakeParameter("@userroleid", userRoleId));
		}

		/// <summary>
		/// The active users with an active role in the division.
		/// </summary>
		public static DataTable GetActiveDivisionUsers(string divisionCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetActiveDivisionUsers", StoredProcedure.MakeParameter("@divisioncode", divisionCode));
		}

		/// <summary>
		/// The users with any role in the division.
		/// </summary>
		public static DataTable GetVbecsUsersWithRoleInGivenDivision(string divisionCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetVbecsUsersWithRoleInDivision", StoredProcedure.MakeParameter("@divisioncode", divisionCode));
		}

		/// <summary>
		/// An empty table with the columns of a user to save.
		/// </summary>
		public static DataTable GetUserTemplateDataTable()
		{
			DataTable table = new DataTable("VbecsUser");
			table.Columns.Add("VbecsUserId", typeof(string));
			table.Columns.Add("VbecsUserGuid", typeof(Guid));
			table.Columns.Add("UserDUZ", typeof(string));
			table.Columns.Add("UserName", typeof(string));
			table.Columns.Add("UserInitials", typeof(string));
			table.Columns.Add("VistaUserName", typeof(string));
			table.Columns.Add("UserEmail", typeof(string));
			table.Columns.Add("RecordStatusCode", typeof(string));
			table.Columns.Add("RowVersion", typeof(byte[]));
			table.Columns.Add("LastUpdateFunctionId", typeof(int));
			return table;
		}

		/// <summary>
		/// An empty table with the columns of a user's division role to save.
		/// </summary>
		public static DataTable GetVbecsUserDivisionRoleSaveTemplateDataTable()
		{
			DataTable table = new DataTable("VbecsUserDivisionRole");
			table.Columns.Add("VbecsUserId", typeof(string));
			table.Columns.Add("DivisionCode", typeof(string));
			table.Columns.Add("UserRoleId", typeof(int));
			table.Columns.Add("RecordStatusCode", typeof(string));
			table.Columns.Add("RowVersion", typeof(byte[]));
			table.Columns.Add("LastUpdateFunctionId", typeof(int));
			return table;
		}

		/// <summary>
		/// Saves users and their division roles in one transaction: rows without a row version
		/// are inserted, the others updated.
		/// </summary>
		public static void PersistUsers(DataTable usersCoreData, IList usersRolesData, UpdateFunction lastUpdateFunction)
		{
			ArrayList storedProcNames = new ArrayList();
			ArrayList dataTables = new ArrayList();
			AddInsertsAndUpdates(usersCoreData, "dbo.spInsertVbecsUser", "dbo.spUpdateVbecsUser", lastUpdateFunction, storedProcNames, dataTables);
			foreach (DataTable rolesData in usersRolesData)
			{
				AddInsertsAndUpdates(rolesData, "dbo.spInsertVbecsUserDivisionRole", "dbo.spUpdateVbecsUserDivisionRole", lastUpdateFunction, storedProcNames, dataTables);
			}
			if (storedProcNames.Count > 0)
			{
				new StoredProcedure().TransactionalGetValue(storedProcNames, dataTables);
			}
		}

		private static void AddInsertsAndUpdates(DataTable data, string insertProcName, string updateProcName, UpdateFunction lastUpdateFunction, IList storedProcNames, IList dataTables)
		{
			DataTable inserts = data.Clone();
			DataTable updates = data.Clone();
			foreach (DataRow row in data.Rows)
			{
				(row.IsNull("RowVersion") ? inserts : updates).ImportRow(row);
			}
			if (inserts.Rows.Count > 0)
			{
				storedProcNames.Add(insertProcName);
				dataTables.Add(Utility.AppendLastUpdateInformation(inserts, lastUpdateFunction));
			}
			if (updates.Rows.Count > 0)
			{
				storedProcNames.Add(updateProcName);
				dataTables.Add(Utility.AppendLastUpdateInformation(updates, lastUpdateFunction));
			}
		}
	}
}
