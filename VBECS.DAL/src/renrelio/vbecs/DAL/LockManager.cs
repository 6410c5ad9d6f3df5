/*
 * Creates, reads and removes application record locks through stored procedures. The locks are
 * keyed by record GUID, form, lock function, user, division and the current session GUID from
 * LogonUser. Both insert paths call the same insert procedure, and every delete path calls a
 * delete procedure inside a transactional call. GetLock can add a conflict column to its result
 * for the caller to act on, and two checks report whether pending test data is locked.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using renrelio.vbecs.Common;       

namespace renrelio.vbecs.DAL
{
    public class LockManager
    {
        /// <summary>
        /// An empty record GUID and a null division code are both sent as DBNull instead of as
        /// values. The last-update function id is the fixed value 75, as in LockUseCase. The
        /// session GUID ties the lock to the current logon session.
        /// </summary>
        public static DataTable LockRecord(Guid recordGuid, int lockedFormId, LockFunctions lockFunction, bool multiDivisionIndicator, int baseLockedFormId, int lockInactivityTimeoutMin)
        {
            SqlParameter[] parameters = new SqlParameter[10];
            parameters[0] = new SqlParameter("@lockedrecordguid", DbType.Guid);
            parameters[0].Value = (recordGuid == Guid.Empty) ? (object)DBNull.Value : recordGuid;
            parameters[1] = new SqlParameter("@lockedformid", SqlDbType.Int);
            parameters[1].Value = lockedFormId;
            parameters[2] = new SqlParameter("@lockfunctionid", SqlDbType.Int);
            parameters[2].Value = (int)lockFunction;
            parameters[3] = new SqlParameter("@lastupdateuser", SqlDbType.VarChar);
            parameters[3].Value = LogonUser.LogonUserName;
            parameters[4] = new SqlParameter("@lastupdatefunctionid", SqlDbType.Int);
            parameters[4].Value = 75;
            parameters[5] = new SqlParameter("@divisioncode", SqlDbType.VarChar);
            parameters[5].Value = (LogonUser.LogonUserDivisionCode != null) ? LogonUser.LogonUserDivisionCode : (object)DBNull.Value;
            parameters[6] = new SqlParameter("@lockinactivitytimeoutmin", SqlDbType.Int);
            parameters[6].Value = lockInactivityTimeoutMin;
            parameters[7] = new SqlParameter("@sessionguid", SqlDbType.UniqueIdentifier);
            parameters[7].Value = LogonUser.VbecsSessionGuid;
            parameters[8] = new SqlParameter("@multidivisionindicator", SqlDbType.Bit);
            parameters[8].Value = multiDivisionIndicator;
            parameters[9] = new SqlParameter("baselockedformid", SqlDbType.Int);
            parameters[9].Value = baseLockedFormId;
            return StoredProcedure.GetDataTable("dbo.spInsertVbecsLock", parameters);
        }

        /// <summary>
        /// Calls the same insert procedure as LockRecord and also sends a use case id. int.MinValue
        /// for that id and Guid.Empty for the record are both sent as DBNull, so a lock can name a
        /// use case, a record or both.
        /// </summary>
        public static DataTable LockUseCase(Guid lockedRecordGuid, int lockedUseCaseId, int lockedFormId, LockFunctions lockFunction, bool multiDivisionIndicator, int baseLockedFormId, int lockInactivityTimeoutMin)
        {
            SqlParameter[] parameters = new SqlParameter[11];
            parameters[0] = new SqlParameter("@lockedusecaseid", SqlDbType.Int);
            parameters[0].Value = (lockedUseCaseId == int.MinValue) ? (object)DBNull.Value : lockedUseCaseId;
            parameters[1] = new SqlParameter("@lockedformid", SqlDbType.Int);
            parameters[1].Value = lockedFormId;
            parameters[2] = new SqlParameter("@lockfunctionid", SqlDbType.Int);
            parameters[2].Value = (int)lockFunction;
            parameters[3] = new SqlParameter("@lastupdateuser", SqlDbType.VarChar);
            parameters[3].Value = LogonUser.LogonUserName;
            parameters[4] = new SqlParameter("@lastupdatefunctionid", SqlDbType.Int);
            parameters[4].Value = 75;
            parameters[5] = new SqlParameter("@divisioncode", SqlDbType.VarChar);
            parameters[5].Value = (LogonUser.LogonUserDivisionCode != null) ? LogonUser.LogonUserDivisionCode : (object)DBNull.Value;
            parameters[6] = new SqlParameter("@sessionguid", SqlDbType.UniqueIdentifier);
            parameters[6].Value = LogonUser.VbecsSessionGuid;
            parameters[7] = new SqlParameter("@multidivisionindicator", SqlDbType.Bit);
            parameters[7].Value = multiDivisionIndicator;
            parameters[8] = new SqlParameter("baselockedformid", SqlDbType.Int);
            parameters[8].Value = baseLockedFormId;
            parameters[9] = new SqlParameter("@lockinactivitytimeoutmin", SqlDbType.Int);
            parameters[9].Value = lockInactivityTimeoutMin;
            parameters[10] = new SqlParameter("@lockedrecordguid", SqlDbType.UniqueIdentifier);
            parameters[10].Value = (lockedRecordGuid == Guid.Empty) ? (object)DBNull.Value : lockedRecordGuid;
            return StoredProcedure.GetDataTable("dbo.spInsertVbecsLock", parameters);
        }

        public static void UnlockAllRecordsForUseCaseUser(string userName, LockFunctions lockFunction, int LockedFormId, int BaseLockedFormId)
        {
            // Both form ids, the function and the session are used to select the locks to delete.
            // The last-update user is taken from LogonUser rather than from the userName argument.
            SqlParameter[] parameters = new SqlParameter[6];
            parameters[0] = new SqlParameter("@lockfunctionid", SqlDbType.Int);
            parameters[0].Value = (int)lockFunction;
            parameters[1] = new SqlParameter("@lastupdateuser", SqlDbType.VarChar);
            parameters[1].Value = LogonUser.LogonUserName;
            parameters[2] = new SqlParameter("@lockedformid", SqlDbType.Int);
            parameters[2].Value = LockedFormId;
            parameters[3] = new SqlParameter("@divisioncode", SqlDbType.Char);
            parameters[4] = new SqlParameter("@sessionguid", SqlDbType.UniqueIdentifier);
            parameters[5] = new SqlParameter("@baselockedformid", SqlDbType.Int);
            parameters[5].Value = BaseLockedFormId;
            // Before a user is defined, the division is sent as DBNull. Otherwise the logged-on
            // division is used.
            if (LogonUser.NotDefined)
                parameters[3].Value = DBNull.Value;
            else
                parameters[3].Value = LogonUser.LogonUserDivisionCode;
            parameters[4].Value = LogonUser.VbecsSessionGuid;

            StoredProcedure sp = new StoredProcedure();
            sp.TransactionalGetValue("dbo.spDeleteVbecsLock", parameters);
        }

        /// <summary>
        /// Builds one row per GUID, all sharing the same form, function, user and session, and
        /// deletes them in one transactional call. Every element of the list must be a Guid, or the
        /// foreach cast throws. DivisionCode stays DBNull in a new row when the logged-on division
        /// is null.
        /// </summary>
        public static void UnlockRecords(ArrayList lockedRecordGuids, int LockedFormId, LockFunctions lockFunction)
        {

			StoredProcedure sp = new StoredProcedure();
			DataTable table = new DataTable();
			table.Columns.Add("LockedRecordGuid", typeof(Guid));
			table.Columns.Add("LockedFormId", typeof(int));
			table.Columns.Add("LockFunctionId", typeof(int));
			table.Columns.Add("LastUpdateUser", typeof(String));
			table.Columns.Add("DivisionCode", typeof(String));
			table.Columns.Add("SessionGuid", typeof(Guid));
			foreach (Guid lockRecord in lockedRecordGuids)
			{
				DataRow row = table.NewRow();
				row["LockedRecordGuid"] = lockRecord;
				row["LockedFormId"] = LockedFormId;
				row["LockFunctionId"] = (int)lockFunction;
				row["LastUpdateUser"] = LogonUser.LogonUserName;
				if (LogonUser.LogonUserDivisionCode != null)
					row["DivisionCode"] = LogonUser.LogonUserDivisionCode;
				row["SessionGuid"] = LogonUser.VbecsSessionGuid;
				table.Rows.Add(row);
			}
			sp.TransactionalGetValue("dbo.spDeleteVbecsLock", table);
        }

        /// <summary>
        /// Works like the ArrayList overload, but the form and function id columns are typed short,
        /// so the int values are converted when stored in each row.
        /// </summary>
        public static void UnlockRecords(Guid[] recordGuids, int LockedFormId, LockFunctions lockFunction)
        {

			StoredProcedure sp = new StoredProcedure();
			DataTable table = new DataTable();
			table.Columns.Add("LockedRecordGuid", typeof(Guid));
			table.Columns.Add("LockedFormId", typeof(short));
			table.Columns.Add("LockFunctionId", typeof(short));
			table.Columns.Add("LastUpdateUser", typeof(String));
			table.Columns.Add("DivisionCode", typeof(String));
			table.Columns.Add("SessionGuid", typeof(Guid));
			foreach (Guid lockRecord in recordGuids)
			{
				DataRow row = table.NewRow();
				row["LockedRecordGuid"] = lockRecord;
				row["LockedFormId"] = LockedFormId;
				row["LockFunctionId"] = (int)lockFunction;
				row["LastUpdateUser"] = LogonUser.LogonUserName;
				if (LogonUser.LogonUserDivisionCode != null)
					row["DivisionCode"] = LogonUser.LogonUserDivisionCode;
				row["SessionGuid"] = LogonUser.VbecsSessionGuid;
				table.Rows.Add(row);
			}
			sp.TransactionalGetValue("dbo.spDeleteVbecsLock", table);

        }

        /// <summary>
        /// The lock is looked up by record GUID within the logged-on division. With setConflict
        /// true and at least one row found, a LockConflictIndicator column is added and set on the
        /// first row only, and any other rows hold DBNull there. With no rows found or setConflict
        /// false, the table is returned as read.
        /// </summary>
        public static DataTable GetLock(Guid recordGuid, bool setConflict = false)
        {
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@recordguid", DbType.Guid);
            parameters[0].Value = recordGuid;
            parameters[1] = new SqlParameter("@divisioncode", SqlDbType.VarChar);
            parameters[1].Value = LogonUser.LogonUserDivisionCode;

            // Fetch the lock
            DataTable lockedRecord = StoredProcedure.GetDataTable("dbo.spGetVbecsLock", parameters);

            // Check to see if any records were returned. 
            if (lockedRecord.Rows.Count > 0 & setConflict)
            {
                // Add a flag to the data table to indicate that the record is in conflict.  The client code can then invoke
                // its logic regarding what to do when a lock conflict occurs.
                lockedRecord.Columns.Add("LockConflictIndicator", typeof(int));
                lockedRecord.Rows[0]["LockConflictIndicator"] = LockConflictType.LockConflictDefault;
            }

            return lockedRecord;
        }

        public static void UnlockAllRecordsForUser(string userName, bool unlockAllSessions)
        {

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@lastupdateuser", SqlDbType.VarChar);
            parameters[0].Value = userName;
            parameters[1] = new SqlParameter("@sessionguid", SqlDbType.UniqueIdentifier);
            // When unlockAllSessions is true, the session is sent as DBNull so the user's locks
            // from every session are removed. Otherwise only locks from the current session are
            // removed.
            parameters[1].Value = (unlockAllSessions) ? (object)DBNull.Value : LogonUser.VbecsSessionGuid;

            //Remove all of the lock records
            StoredProcedure sp = new StoredProcedure();
            sp.TransactionalGetValue("dbo.spDeleteAllVbecsLocksForUser", parameters);
        }

        /// <summary>
        /// Empty GUIDs are sent as DBNull so that the check can rely on the label unit ID. The
        /// result is read as a boolean return from the procedure.
        /// </summary>
        public static bool IsPendingBloodUnitTestLocked(Guid bloodUnitGuid, string labelUnitId, Guid orderedUnitGuid, string divisionCode)
        {
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier);
            parameters[0].Value = (bloodUnitGuid == Guid.Empty ? (object)DBNull.Value : (object)bloodUnitGuid);
            parameters[1] = new SqlParameter("@labelunitid", SqlDbType.Char);
            parameters[1].Value = labelUnitId;
            parameters[2] = new SqlParameter("@orderedunitguid", SqlDbType.UniqueIdentifier);
            parameters[2].Value = (orderedUnitGuid == Guid.Empty ? (object)DBNull.Value : (object)orderedUnitGuid);
            parameters[3] = new SqlParameter("@divisioncode", SqlDbType.Char);
            parameters[3].Value = divisionCode;
 
            StoredProcedure sp = new StoredProcedure();
            bool locked = sp.GetBoolReturnValue("dbo.spIsPendingBloodUnitTestLocked", parameters);
            return locked;
        }

        /// <summary>
        /// The ordered test GUIDs go as one character string and are passed through unchanged. The
        /// specimen GUID is sent as given, with no mapping of Guid.Empty to DBNull.
        /// </summary>
        public static bool IsPendingSpecimenTestLocked(Guid patientSpecimenGuid, string orderedTestGuidArray, string divisionCode)
        {
            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@patientspecimenguid", SqlDbType.UniqueIdentifier);
            parameters[0].Value = patientSpecimenGuid;
            parameters[1] = new SqlParameter("@orderedtestguidarray", SqlDbType.Char);
            parameters[1].Value = orderedTestGuidArray;
            parameters[2] = new SqlParameter("@divisioncode", SqlDbType.Char);
            parameters[2].Value = divisionCode;

            StoredProcedure sp = new StoredProcedure();
            bool locked = sp.GetBoolReturnValue("dbo.spIsPendingSpecimenTestLocked", parameters);
            return locked;
        }
    }//end class
}//end namespace
