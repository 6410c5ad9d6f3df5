using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.Common;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Data access for inbound CPRS order messages.
	/// </summary>
	public class CprsOmgMessage
	{
		#region Handling of Last Update User
		private const string LAST_UPDATE_USER_PARAMETER_NAME = "@LastUpdateUser";
		private const string LAST_UPDATE_USER_PARAMETER_VALUE = "CPRS";

		private const string LAST_UPDATE_FUNCTION_PARAMETER_NAME = "@LastUpdateFunctionId";
		#endregion Handling of Last Update User

		/// <summary>
		/// Retrieves the ordered test for a CPRS order number.
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetOrderedTestbyCPRSOrderNumber(string cprsOrderNumber)
		{
			DataSet dsObject;
			SqlParameter[] paramsArray = { 
										   new SqlParameter("@CprsOrderNumber", System.Data.SqlDbType.NVarChar )
									 };
			paramsArray[0].Value = cprsOrderNumber;
			try
			{
				dsObject = StoredProcedure.GetData("dbo.spGetOrderedTestbyCprsOrderNumber", paramsArray);
			}
			catch (SqlException e)
			{
				// Every failure is published and then rethrown as DataAccessLayerException, so
				// callers only ever see that type from this method.
				ExceptionManager.Publish(e);
				throw new renrelio.vbecs.Common.DataAccessLayerException(StrRes.SysErrMsg.Common.DataRetrieveError(Common.Utility.ParseStringwithSpaces(MethodInfo.GetCurrentMethod().Name), e.Message, e).ResString);
			}
			catch (Exception e)
			{
				ExceptionManager.Publish(e);
				throw new renrelio.vbecs.Common.DataAccessLayerException(StrRes.SysErrMsg.Common.SystemRetrieveError(Common.Utility.ParseStringwithSpaces(MethodInfo.GetCurrentMethod().Name), e.Message, e).ResString);
			};
			// Only the first result set is returned, so the procedure must produce at least one
			// table or Tables[0] throws.
			return dsObject.Tables[0];
		}

		/// <summary>
		/// Calls the stored procedure GetOrderableTestIDOrComponentClassIDFromCPRSOrderableItemID to 
		/// retrieve the test id or component class id mapped to a CPRS orderable item id.
		/// </summary>
		/// <param name="cprsOrderableItemID">the cprs orderable item id from the inbound hl7 cprs packet</param>
		/// <returns>datatable containing the test or component class id</returns>
		public static DataTable GetOrderableTestIdOrComponentClassIdFromCprsOrderableItemId(int cprsOrderableItemID)
		{
			SqlParameter[] paramsArray = { 
										   new SqlParameter("@CprsOrderableItemID", System.Data.SqlDbType.Int )
										 };
			paramsArray[0].Value = cprsOrderableItemID;

			try
			{
				// Only the first result set is returned, so the procedure must produce at least
				// one table or Tables[0] throws.
				return StoredProcedure.GetData("dbo.spGetOrderableTestIDOrComponentClassIDFromCPRSOrderableItemID", paramsArray).Tables[0];
			}
			catch (SqlException e)
			{
				ExceptionManager.Publish(e);
				throw new renrelio.vbecs.Common.DataAccessLayerException(StrRes.SysErrMsg.Common.DataRetrieveError(Common.Utility.ParseStringwithSpaces(MethodInfo.GetCurrentMethod().Name), e.Message, e).ResString);
			}
			catch (Exception e)
			{
				ExceptionManager.Publish(e);
				throw new renrelio.vbecs.Common.DataAccessLayerException(StrRes.SysErrMsg.Common.SystemRetrieveError(Common.Utility.ParseStringwithSpaces(MethodInfo.GetCurrentMethod().Name), e.Message, e).ResString);
			}
		}

		/// <summary>
		/// Retrieves the ordered component for a CPRS order number.
		/// </summary>
		/// <param name="cprsOrderNumber">the CPRS order number</param>
		/// <returns>datatable containing the ordered component</returns>
		public static DataTable GetOrderedComponentbyCPRSOrderNumber(string cprsOrderNumber)
		{
			DataSet dsObject;
			SqlParameter[] paramsArray = { 
										   new SqlParameter("@CprsOrderNumber", System.Data.SqlDbType.NVarChar )
									 };
			paramsArray[0].Value = cprsOrderNumber;
			try
			{
				dsObject = StoredProcedure.GetData("dbo.spGetOrderedComponentbyCprsOrderNumber", paramsArray);
			}
			catch (SqlException e)
			{
				ExceptionManager.Publish(e);
				throw new renrelio.vbecs.Common.DataAccessLayerException(StrRes.SysErrMsg.Common.DataRetrieveError(Common.Utility.ParseStringwithSpaces(MethodInfo.GetCurrentMethod().Name), e.Message, e).ResString);
			}
			catch (Exception e)
			{
				ExceptionManager.Publish(e);
				throw new renrelio.vbecs.Common.DataAccessLayerException(StrRes.SysErrMsg.Common.SystemRetrieveError(Common.Utility.ParseStringwithSpaces(MethodInfo.GetCurrentMethod().Name), e.Message, e).ResString);
			};
			return dsObject.Tables[0];
		}

		/// <summary>
		/// Calls the stored procedure to return a patient order by its order group number.
		/// </summary>
		/// <param name="orderGroupNumber">the order group number</param>
		/// <returns>datatable containing the patient order</returns>
		public static DataTable GetPatientOrderbyOrderGroupNumber(string orderGroupNumber)
		{
			SqlParameter[] paramsArray = { 
										   new SqlParameter("@OrderGroupNumber", System.Data.SqlDbType.NVarChar )
										 };
			paramsArray[0].Value = orderGroupNumber;

			// This lookup has no try/catch, so a SqlException reaches the caller unwrapped.
			return StoredProcedure.GetData("dbo.spHL7GetPatientOrderbyOrderGroupNumber", paramsArray).Tables[0];
		}

		/// <summary>
		/// Calls the stored procedure to return a patient with the patient's ICN and Vista patient id.
		/// </summary>
		/// <param name="patientICN">the patient ICN</param>
		/// <param name="vistaPatientID">the vista patient id</param>
		/// <returns>datatable containing the patient</returns>
		public static DataTable GetHl7Patient(string patientICN, string vistaPatientID)
		{
			SqlParameter[] paramsArray = { 
										   new SqlParameter("@PatientICN", System.Data.SqlDbType.NVarChar),
										   new SqlParameter("@VistaPatientID", System.Data.SqlDbType.NVarChar)
										 };
			paramsArray[0].Value = patientICN;
			paramsArray[1].Value = vistaPatientID;
			return StoredProcedure.GetData("dbo.spHL7GetPatient", paramsArray).Tables[0];
		}

		/// <summary>
		/// Calls the stored procedure to return a patient treatment where the patient guid exists.
		/// </summary>
		/// <param name="patientTreatment">the patient treatment</param>
		/// <returns>datatable containing the patient treatment</returns>
		public static DataTable GetHl7PatientTreatment(DataTable patientTreatment)
		{
			SqlParameter[] paramsArray = { 
										   new SqlParameter("@PatientGUID", System.Data.SqlDbType.UniqueIdentifier),
										   new SqlParameter("@PatientTreatingFacility", System.Data.SqlDbType.NVarChar),
										   new SqlParameter("@PatientLocation", System.Data.SqlDbType.NVarChar),
										   new SqlParameter("@PatientRoomBed", System.Data.SqlDbType.NVarChar),
										   new SqlParameter("@InPatientIndicator", System.Data.SqlDbType.Bit),
										   new SqlParameter("@PatientAdmittingDiagnosis", System.Data.SqlDbType.NVarChar)

										 };
			// Only the first row is read, and an empty table throws IndexOutOfRangeException
			// before any call is made. The column names must match exactly.
			paramsArray[0].Value = patientTreatment.Rows[0]["PatientGuid"];
			paramsArray[1].Value = patientTreatment.Rows[0]["PatientTreatingFacility"];
			paramsArray[2].Value = patientTreatment.Rows[0]["PatientLocation"];
			paramsArray[3].Value = patientTreatment.Rows[0]["PatientRoomBed"];
			paramsArray[4].Value = patientTreatment.Rows[0]["InPatientIndicator"];
			paramsArray[5].Value = patientTreatment.Rows[0]["PatientAdmittingDiagnosis"];
			return StoredProcedure.GetData("dbo.spHL7GetPatientTreatment", paramsArray).Tables[0];
		}

		/// <summary>
		/// Updates the ordered test or component to cancel a patient order.
		/// </summary>
		/// <param name="dtTest">the ordered test or component</param>
		/// <returns>the result of the update, or -1 if there is nothing to update</returns>
		public int CancelPatientOrder(DataTable dtTest)
		{
			// An empty table returns -1 and never reaches the database.
			if (dtTest.Rows.Count > 0)
			{
				string stpTest;
				// A ComponentClassId column is what marks the table as an ordered component rather
				// than an ordered test.
				if (dtTest.Columns.Contains("ComponentClassId"))
					stpTest = "dbo.spHL7UpdateOrderedComponent";
				else
					stpTest = "dbo.spHL7UpdateOrderedTest";

				StoredProcedure sp = new StoredProcedure();
				return sp.TransactionalGetValue(stpTest, dtTest);
			}
			else
				return -1;
		}

		/// <summary>
		/// Inserts or updates the patient, patient treatment, patient order and ordered test or component in one transaction.
		/// </summary>
		/// <param name="dtPatient"></param>
		/// <param name="dtPatientTreatment"></param>
		/// <param name="dtPatientOrder"></param>
		/// <param name="dtTest"></param>
		/// <returns>the result of the update, or -1 if there is no test</returns>
		public static int UpdateVistaPatientOrder(DataTable dtPatient, DataTable dtPatientTreatment, DataTable dtPatientOrder, DataTable dtTest)
		{
			if (dtTest.Rows.Count > 0)
			{
				string[] stpArray;
				DataTable[] dtArray;
				// The branches cascade. The first non-empty table among patient, treatment and
				// order decides where the chain starts, and every later table is included even if
				// it has no rows. With a patient row the chain has 4 steps: patient, treatment,
				// order, then the test or component.
				if (dtPatient.Rows.Count > 0)
				{
					stpArray = new string[4];
					stpArray.SetValue("dbo.spHL7InsertPatient", 0);
					stpArray.SetValue("dbo.spHL7InsertPatientTreatment", 1);
					stpArray.SetValue("dbo.spHL7UpdatePatientOrder", 2);

					dtArray = new DataTable[4];
					dtArray.SetValue(dtPatient, 0);
					dtArray.SetValue(dtPatientTreatment, 1);
					dtArray.SetValue(dtPatientOrder, 2);
					dtArray.SetValue(dtTest, 3);
				}
				else if (dtPatientTreatment.Rows.Count > 0)
				{
					stpArray = new string[3];
					stpArray.SetValue("dbo.spHL7InsertPatientTreatment", 0);
					stpArray.SetValue("dbo.spHL7UpdatePatientOrder", 1);

					dtArray = new DataTable[3];
					dtArray.SetValue(dtPatientTreatment, 0);
					dtArray.SetValue(dtPatientOrder, 1);
					dtArray.SetValue(dtTest, 2);
				}
				else if (dtPatientOrder.Rows.Count > 0)
				{
					stpArray = new string[2];
					stpArray.SetValue("dbo.spHL7UpdatePatientOrder", 0);

					dtArray = new DataTable[2];
					dtArray.SetValue(dtPatientOrder, 0);
					dtArray.SetValue(dtTest, 1);
				}
				else if (dtTest.Columns.Contains("ComponentClassId"))
				{
					stpArray = new string[1];

					dtArray = new DataTable[1];
					dtArray.SetValue(dtTest, 0);
				}
				else
				{
					stpArray = new string[1];

					dtArray = new DataTable[1];
					dtArray.SetValue(dtTest, 0);
				}

				// The last slot is always the ordered test or component update, whichever branch
				// ran. With 3 slots it goes to index 2, and with 4 slots to index 3.
				if (dtTest.Columns.Contains("ComponentClassId"))
					stpArray.SetValue("dbo.spHL7UpdateOrderedComponent", stpArray.Length - 1);
				else
					stpArray.SetValue("dbo.spHL7UpdateOrderedTest", stpArray.Length - 1);

				StoredProcedure sp = new StoredProcedure(ConnectionType.VBECS);
				// Procedure names and tables are paired by index, so both arrays must keep the
				// same length and order.
				return sp.TransactionalGetValue(stpArray, dtArray);
			}
			else
				return -1;
		}

		/// <summary>
		/// Updates the patient's previous test results.
		/// </summary>
		/// <param name="dtPatientTest"></param>
		/// <returns>the result of the update, or -1 if there is nothing to update</returns>
		public static int UpdatePatientPreviousResults(DataTable dtPatientTest)
		{
			// An empty table returns -1 and never reaches the database.
			if (dtPatientTest.Rows.Count > 0)
				return new StoredProcedure(ConnectionType.VBECS).TransactionalGetValue("dbo.spHL7UpdatePatientTest", dtPatientTest);
			else
				return -1;
		}

		/// <summary>
		/// Order table type for an order type
		/// </summary>
		/// <param name="OrderType">string containing the order type</param>
		/// <returns>"test" for test orders, "comp" for component orders, "ERROR" otherwise</returns>
		public static string GetOrderTableTypeID(string OrderType)
		{
			string TableTypeString;

			// Order types "1" and "7" to "10" are tests, while "2" to "6" and "11" are components.
			// Anything else yields "ERROR", including null or padded text such as " 1".
			switch (OrderType)
			{
				case "1":
				case "7":
				case "8":
				case "9":
				case "10":
					TableTypeString = "test";
					break;
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "11":
					TableTypeString = "comp";
					break;
				default:
					TableTypeString = "ERROR";
					break;
			}

			return TableTypeString;
		}
	}
}
