using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A lock on a record as the database holds it: who took it, when, in which form and session,
	/// for which function; and, where the record was locked already, how the locks conflict.
	/// </summary>
	public class Lock
	{
		private readonly bool _found;
		private readonly int _conflictIndicator;

		/// <summary>
		/// The lock of the first row; a table without rows means the lock was not made.
		/// </summary>
		public Lock(DataTable lockTable)
		{
			_found = lockTable.Rows.Count > 0;
			if (!_found)
				return;

			DataRow row = lockTable.Rows[0];
			LockedFormId = StDbNullConvert.ToInt32(Column(row, "LockedFormId"));
			LockFunctionId = (LockFunctions)StDbNullConvert.ToInt32(Column(row, "LockFunctionId"));
			UserNTLoginId = StDbNullConvert.ToString(Column(row, "LastUpdateUser")) ?? string.Empty;
			UserName = StDbNullConvert.ToString(Column(row, "UserName")) ?? UserNTLoginId;
			LockCreatedTime = StDbNullConvert.ToDateTime(Column(row, "LockCreatedTime"));
			SessionGuid = StDbNullConvert.ToGuid(Column(row, "SessionGuid"));
			ConflictContext = StDbNullConvert.ToString(Column(row, "ConflictContext"));
			_conflictIndicator = StDbNullConvert.ToInt32(Column(row, "LockConflictIndicator"));
		}

		private static object Column(DataRow row, string columnName)
		{
			return row.Table.Columns.Contains(columnName) ? row[columnName] : DBNull.Value;
		}

		public int LockedFormId { get; private set; }

		public LockFunctions LockFunctionId { get; private set; }

		/// <summary>
		/// Login id of the user who holds the lock.
		/// </summary>
		public string UserNTLoginId { get; private set; }

		public string UserName { get; private set; }

		public DateTime LockCreatedTime { get; private set; }

		public Guid SessionGuid { get; private set; }

		/// <summary>
		/// What the conflict is about (a unit or specimen id), where the database says.
		/// </summary>
		public string ConflictContext { get; private set; }

		/// <summary>
		/// True unless the lock is the form's own, taken in this session: the record was locked
		/// already by someone else, elsewhere, or not at all.
		/// </summary>
		public bool LockConflictIndicator(int lockedFormId)
		{
			return !_found || _conflictIndicator != 0 || LockedFormId != lockedFormId || SessionGuid != LogonUser.VbecsSessionGuid;
		}

		/// <summary>
		/// The kind of conflict: the one the database names, else another user's lock or the
		/// same user's lock elsewhere.
		/// </summary>
		public LockConflictType LockConflictType
		{
			get
			{
				if (!_found)
					return LockConflictType.NoRecordsFound;
				if (_conflictIndicator > (int)LockConflictType.LockConflictDefault)
					return (LockConflictType)_conflictIndicator;
				return UserNTLoginId.ToUpper() != LogonUser.LogonUserName.ToUpper() ? LockConflictType.AnotherUserLockedRecord : LockConflictType.SameUserLockedRecordInDifferentArea;
			}
		}
	}
}
