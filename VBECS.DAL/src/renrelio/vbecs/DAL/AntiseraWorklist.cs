using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Get Antisera Worklist Information.
	/// </summary>
	public class AntiseraWorklist
	{
		#region GetAntiseraWorklist - A guid is passed in as one of the parameters so it is safe to assume the data being returned is not PHI
		/// <summary>
		/// Get all information about the antisera worklist that is passed in by its guid.
		/// </summary>
		/// <param name="antiseraWorklistGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntiseraWorklistByGuid(Guid antiseraWorklistGuid)
		{
			DataSet antiseraWorklistData;

			#region Setup Parameters
			SqlParameter[] parameters = new SqlParameter[]
							{	new SqlParameter("@antiseraworklistguid", SqlDbType.UniqueIdentifier),
								new SqlParameter("@divisioncode", SqlDbType.Char)
							};
			parameters[0].Value = antiseraWorklistGuid;
			parameters[1].Value = LogonUser.LogonUserDivisionCode;
			#endregion

			// Only the first result table is returned; any further tables in the set are dropped.
			antiseraWorklistData = StoredProcedure.GetData("dbo.spGetAntiseraWorklistByGuid", parameters);

			// Throws if the procedure returns no result table at all.
			return antiseraWorklistData.Tables[0];
		}
		#endregion

		#region GetPartiallyCompletedAntiseraWorklists
		/// <summary>
		/// Get a list of partially completed antisera worklists.
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetPartiallyCompletedAntiseraWorklists()
		{
			DataSet antiseraWorklistData;

			#region Setup Parameters
			SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar)
			};
			// Division code scopes the list, so worklists of other divisions are never returned.
			parameters[0].Value = LogonUser.LogonUserDivisionCode;
			#endregion

			antiseraWorklistData = StoredProcedure.GetData("dbo.spGetAntiseraWorklistsPartiallyCompleted", parameters);

			return antiseraWorklistData.Tables[0];
		}
		#endregion

		#region GetAntiseraWorklistDetails
		/// <summary>
		/// Get antisera worklist details for a particular product and busid, based on the Guid of its parent antisera worklist.
		/// </summary>
		/// <param name="antiseraWorklistGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntiseraWorklistDetails(Guid antiseraWorklistGuid)
		{
			DataSet antiseraWorklistData;

			#region Setup Parameters
			SqlParameter[] parameters = new SqlParameter[] {
			new SqlParameter("@antiseraworklistguid", SqlDbType.UniqueIdentifier),
			new SqlParameter("@divisioncode", SqlDbType.Char)
			};
			parameters[0].Value = antiseraWorklistGuid;
			parameters[1].Value = LogonUser.LogonUserDivisionCode;
			#endregion

			antiseraWorklistData = StoredProcedure.GetData("dbo.spGetAntiseraWorklistDetails", parameters);

			return antiseraWorklistData.Tables[0];
		}
		#endregion

		#region GetAntiseraWorklistTypingDetails
		/// <summary>
		/// Get antisera worklist details for a particular product and busid, based on the Guid of its child antisera worklist typing.
		/// </summary>
		/// <param name="antiseraWorklistTypingGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntiseraWorklistTypingDetails(Guid antiseraWorklistTypingGuid)
		{
			DataSet antiseraWorklistData;

			#region Setup Parameters
			// Parameter order matches the value assignments below by index.
			SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@antiseraworklisttypingguid", SqlDbType.UniqueIdentifier), new SqlParameter("@divisioncode", SqlDbType.Char) };
			parameters[0].Value = antiseraWorklistTypingGuid;
			parameters[1].Value = LogonUser.LogonUserDivisionCode;
			#endregion

			antiseraWorklistData = StoredProcedure.GetData("dbo.spGetAntiseraWorklistTypingDetails", parameters);

			return antiseraWorklistData.Tables[0];
		}
		#endregion

		#region GetAntiseraWorklistUnits
		/// <summary>
		/// Get the units of an antisera worklist, based on the Guid of the antisera worklist.
		/// </summary>
		/// <param name="antiseraWorklistGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntiseraWorklistUnits(Guid antiseraWorklistGuid)
		{
			DataSet antiseraWorklistData;

			#region Setup Parameters
			SqlParameter[] parameters = new SqlParameter[] {
			new SqlParameter("@antiseraworklistguid", SqlDbType.UniqueIdentifier),
			new SqlParameter("@divisioncode", SqlDbType.Char)
			};
			parameters[0].Value = antiseraWorklistGuid;
			parameters[1].Value = LogonUser.LogonUserDivisionCode;
			#endregion

			antiseraWorklistData = StoredProcedure.GetData("dbo.spGetAntiseraWorklistUnits", parameters);

			return antiseraWorklistData.Tables[0];
		}
		#endregion

		#region GetTestResultsForAntiseraWorklist
		/// <summary>
		/// Get all the test results (Monoclonal tests) for all units within an antisera worklist.
		/// </summary>
		/// <param name="bloodUnitGuid">Guid</param>
		/// <param name="antiseraWorklistTypingGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetTestResultsForAntiseraWorklist(Guid bloodUnitGuid, Guid antiseraWorklistTypingGuid)
		{
			DataSet antiseraWorklistData;

			#region Setup Parameters
			SqlParameter[] parameters = new SqlParameter[] {
			new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier),
			new SqlParameter("@antiseraworklisttypingguid", SqlDbType.UniqueIdentifier),
			new SqlParameter("@divisioncode", SqlDbType.Char)
			};
			parameters[0].Value = bloodUnitGuid;
			parameters[1].Value = antiseraWorklistTypingGuid;
			parameters[2].Value = LogonUser.LogonUserDivisionCode;
			#endregion

			// Results are narrowed to one blood unit within one typing, not the whole worklist.
			antiseraWorklistData = StoredProcedure.GetData("dbo.spGetBloodUnitTestResultsForAntiseraWorklist", parameters);

			return antiseraWorklistData.Tables[0];
		}
		#endregion

		#region Save antisera worklist, typing, and unit result data.
		/// <summary>
		/// Save the entire dataset of antisera worklist data.
		/// </summary>
		/// <param name="dsSave">DataSet</param>
		/// <param name="lastUpdateFunctionId">UpdateFunction</param>
		/// <returns>bool</returns>
		public static bool Save(DataSet dsSave, UpdateFunction lastUpdateFunctionId)
		{
			// Arrays are sized to every table in the set; a table with an unrecognized name leaves
			// a null entry in both arrays at its index.
			DataTable[] data = new DataTable[dsSave.Tables.Count];
			string[] procedureName = new string[dsSave.Tables.Count];
			int i = 0;
			// Tables are sent in dataset order, so parents must come before the rows that depend
			// on them.
			foreach (DataTable dt in dsSave.Tables)
			{
				if (dt.TableName == "AntiseraWorklist")
				{
					// Stamps last update user and function onto the rows before insert; exception
					// tables skip this stamping.
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertAntiseraWorklist";
				}
				else if (dt.TableName == "AntiseraWorklistTyping")
				{
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertAntiseraWorklistTyping";
				}
				else if (dt.TableName == "RackLot")
				{
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertRackLot";
				}
				else if (dt.TableName == "AntiseraUnitTest")
				{
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertAntiseraUnitTest";
				}
				else if (dt.TableName == "RackTest")
				{
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertRackTest";
				}
				else if (dt.TableName == "BloodUnitTest")
				{
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertBloodUnitTest";
				}
				else if (dt.TableName == "ExceptionQc")
				{
					//DECLARE EXCEPTION DATE VARIABLE AND SET IT TO THE LAST ITEM IN THE EXCEPTION TABLE.
					//WE CAN'T USE DateTime.Now BECAUSE EACH EXCEPTION WOULD HAVE A DIFFERENT DATETIME AND EXCEPTION IS CURRENTLY PROCESSED AS ONE USING ONE DATE.
					if (dt.Rows.Count > 1)
					{
						// All exception rows are given the date of the last row so the group is
						// recorded as one exception with one time. With three rows dated 10:01,
						// 10:02 and 10:03, all become 10:03.
						DateTime exceptionDate = Convert.ToDateTime(dt.Rows[dt.Rows.Count - 1]["ExceptionDate"]);
						// Stops one short of the last row, which already holds the shared date.
						for (int j = 0; j < dt.Rows.Count - 1; j++)
							dt.Rows[j]["ExceptionDate"] = exceptionDate;
					}
					data[i] = dt;
					procedureName[i] = "dbo.spInsertExceptionQC";
				}
				else if (dt.TableName == "ExceptionUnitTest")
				{
					data[i] = dt;
					procedureName[i] = "dbo.spInsertExceptionPatientTest";
				}
				else if (dt.TableName == "WorkloadEvent")
				{
					data[i] = Utility.AppendLastUpdateInformation(dt, lastUpdateFunctionId);
					procedureName[i] = "dbo.spInsertWorkloadEvents";
				}
				// Advanced for every table, matched or not, so the index stays aligned with the
				// dataset position.
				i++;
			}

			StoredProcedure sp = new StoredProcedure();
			// All procedures run in one transaction; a non-zero return means the whole save
			// failed.
			int returnValue = (int)sp.TransactionalGetValue(procedureName, data);
			return returnValue == 0;
		}
		#endregion

		#region Save antisera worklist, typing, and unit result data.
		/// <summary>
		/// Save the entire dataset of antisera worklist data.
		/// </summary>
		/// <param name="rackLotTable">DataTable</param>
		/// <param name="antiseraUnitTestTable">DataTable</param>
		/// <param name="rackTestTable">DataTable</param>
		/// <param name="bloodUnitTestTable">DataTable</param>
		/// <param name="lastUpdateFunctionId">UpdateFunction</param>
		/// <returns>Bool</returns>
		public static bool Save(DataTable rackLotTable, DataTable antiseraUnitTestTable, DataTable rackTestTable, DataTable bloodUnitTestTable, UpdateFunction lastUpdateFunctionId)
		{
			// Fixed order: rack lots, antisera unit tests, rack tests, then blood unit tests.
			DataTable[] data = new DataTable[4];
			string[] procedureName = new string[4];

			// Each table is stamped with the update function before being paired with its insert
			// procedure.
			data[0] = Utility.AppendLastUpdateInformation(rackLotTable, lastUpdateFunctionId);
			procedureName[0] = "dbo.spInsertRackLot";

			data[1] = Utility.AppendLastUpdateInformation(antiseraUnitTestTable, lastUpdateFunctionId);
			procedureName[1] = "dbo.spInsertAntiseraUnitTest";

			data[2] = Utility.AppendLastUpdateInformation(rackTestTable, lastUpdateFunctionId);
			procedureName[2] = "dbo.spInsertRackTest";

			data[3] = Utility.AppendLastUpdateInformation(bloodUnitTestTable, lastUpdateFunctionId);
			procedureName[3] = "dbo.spInsertBloodUnitTest";

			StoredProcedure sp = new StoredProcedure();
			int returnValue = (int)sp.TransactionalGetValue(procedureName, data);
			return returnValue == 0;
		}
		#endregion

		/// <summary>
		/// Used for updating the taskstatus of an antiserawork list.
		/// </summary>
		/// <param name="antiseraWorklistGuid">Guid</param>
		/// <param name="taskStatusCode">Char</param>
		/// <param name="rowVersion">Byte</param>
		/// <returns>Bool</returns>
		public static bool UpdateTaskStatus(Guid antiseraWorklistGuid, char taskStatusCode, byte[] rowVersion)
		{
			#region Parameters

			// The row version lets the procedure reject the change if the worklist was altered
			// since it was read.
			SqlParameter[] parameters = new SqlParameter[]
				{	new SqlParameter("@antiseraworklistguid", SqlDbType.UniqueIdentifier),
					new SqlParameter("@taskstatuscode", SqlDbType.Char),
					new SqlParameter("@lastupdateuser", SqlDbType.VarChar),
					new SqlParameter("@rowversion", SqlDbType.Binary)
				};

			parameters[0].Value = antiseraWorklistGuid;
			parameters[1].Value = taskStatusCode;
			// The update is attributed to the logon user, not a caller-supplied name.
			parameters[2].Value = LogonUser.LogonUserName;
			parameters[3].Value = rowVersion;

			#endregion

			StoredProcedure sp = new StoredProcedure();
			// Zero is success; any other value, such as a row version mismatch, returns false.
			int returnValue = (int)sp.TransactionalGetValue("dbo.spUpdateAntiseraWorklistTaskStatus", parameters);
			return returnValue == 0;
		}

		/// <summary>
		/// Gets the QC results for a particular antigen.
		/// </summary>
		/// <param name="antiseraWorklistTypingGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntiseraWorklistQCResults(Guid antiseraWorklistTypingGuid)
		{
			// Parameters by index: typing guid first, division code second.
			SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@antiseraworklisttypingguid", SqlDbType.UniqueIdentifier), new SqlParameter("@divisioncode", SqlDbType.Char) };
			parameters[0].Value = antiseraWorklistTypingGuid;
			parameters[1].Value = LogonUser.LogonUserDivisionCode;

			DataSet dsQCResults = StoredProcedure.GetData("dbo.spGetAntiseraWorklistQCResults", parameters);
			return dsQCResults.Tables[0];
		}

		/// <summary>
		/// Gets the QC controls for a particular antigen.
		/// </summary>
		/// <param name="antiseraWorklistTypingGuid">Guid</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntiseraWorklistQCControls(Guid antiseraWorklistTypingGuid)
		{
			SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@antiseraworklisttypingguid", SqlDbType.UniqueIdentifier), new SqlParameter("@divisioncode", SqlDbType.Char) };
			parameters[0].Value = antiseraWorklistTypingGuid;
			parameters[1].Value = LogonUser.LogonUserDivisionCode;

			DataSet dsQCResults = StoredProcedure.GetData("dbo.spGetAntiseraWorklistQCControls", parameters);
			return dsQCResults.Tables[0];
		}

		/// <summary>
		/// This finction is used when a test needs to be inactivated and re-tested.
		/// The table passed in will consist of all AntiseraWorklistTypingsGuids.
		/// </summary>
		/// <param name="antiseraWorklistTypingGuids">DataTable</param>
		/// <param name="antiseraWorklist">DataTable</param>
		/// <param name="lastUpdateFunctionId">UpdateFunction</param>
		/// <param name="dtExceptions">DataTable</param>
		/// <returns>bool</returns>
		public static bool InvalidateAntigenTypingTestResults(DataTable antiseraWorklistTypingGuids, DataTable antiseraWorklist, UpdateFunction lastUpdateFunctionId, DataTable dtExceptions)
		{
			ArrayList procedureNames = new ArrayList();
			ArrayList data = new ArrayList();

			// The worklist status update is queued only when there are rows, and runs first in the
			// transaction.
			if (antiseraWorklist != null && antiseraWorklist.Rows.Count > 0)
			{
				procedureNames.Add("dbo.spUpdateAntiseraWorklistStatus");
				data.Add(antiseraWorklist);
			}

			// Each typing is looked up on its own; the lookups run outside the transaction that
			// performs the invalidation.
			for (int i = 0; i < antiseraWorklistTypingGuids.Rows.Count; i++)
			{
				#region Parameters
				SqlParameter[] parameters = new SqlParameter[]
					{	new SqlParameter("@antiseraworklisttypingguid", SqlDbType.UniqueIdentifier)
					};
				parameters[0].Value = antiseraWorklistTypingGuids.Rows[i]["AntiseraWorklistTypingGuid"];

				#endregion

				// Expects four result tables in this order: blood unit tests, antisera unit tests,
				// rack lots, rack tests.
				DataSet ds = StoredProcedure.GetData("dbo.spGetAntigenTypingTestsForInactivation", parameters);
				DataTable bloodUnitTestIds = ds.Tables[0];
				DataTable antiseraUnitTestIds = ds.Tables[1];
				DataTable rackLotIds = ds.Tables[2];
				DataTable rackTestIds = ds.Tables[3];

				// Empty result tables add no procedure, so a typing with nothing to invalidate
				// contributes no work.
				if (bloodUnitTestIds != null && bloodUnitTestIds.Rows.Count > 0)
				{
					procedureNames.Add("dbo.spInvalidateAntigenTypingBloodUnitTest");
					data.Add(Utility.AppendLastUpdateInformation(bloodUnitTestIds, lastUpdateFunctionId));
				}

				if (antiseraUnitTestIds != null && antiseraUnitTestIds.Rows.Count > 0)
				{
					procedureNames.Add("dbo.spInvalidateAntigenTypingAntiseraUnitTest");
					data.Add(Utility.AppendLastUpdateInformation(antiseraUnitTestIds, lastUpdateFunctionId));
				}

				if (rackLotIds != null && rackLotIds.Rows.Count > 0)
				{
					procedureNames.Add("dbo.spInvalidateAntigenTypingRackLot");
					data.Add(Utility.AppendLastUpdateInformation(rackLotIds, lastUpdateFunctionId));
				}

				if (rackTestIds != null && rackTestIds.Rows.Count > 0)
				{
					procedureNames.Add("dbo.spInvalidateAntigenTypingRackTest");
					data.Add(Utility.AppendLastUpdateInformation(rackTestIds, lastUpdateFunctionId));
				}
			}
			// Exceptions are always inserted last, even when no tests were queued for
			// invalidation.
			procedureNames.Add("dbo.spInsertExceptionAntigenTest");
			data.Add(dtExceptions);

			StoredProcedure sp = new StoredProcedure();
			// Status update, invalidations and exception insert commit or roll back together.
			int returnValue = (int)sp.TransactionalGetValue(procedureNames, data);
			return returnValue == 0;
		}
	}
}
