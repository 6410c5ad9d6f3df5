using System;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Get Antibody Type Information
	/// </summary>
	public class AntibodyType
	{

		/// <summary>
		/// Returns a record matching the supplied antibodyTypeId.
		/// </summary>
		/// <param name="antibodyTypeId">Int</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntibodyType(int antibodyTypeId)
		{
			// Returns every matching row as a table, not a single row, so an unknown id yields an
			// empty table.
			SqlParameter parameterAntibodyTypeId = new SqlParameter("@antibodytypeid", System.Data.SqlDbType.Int);
			parameterAntibodyTypeId.Value = antibodyTypeId;

			return StoredProcedure.GetDataTable("dbo.spGetAntibodyType", parameterAntibodyTypeId);
		}

		/// <summary>
		/// Get a table containing Antibody Types in the AntiBodyType lookup list.
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetAntibodyTypeLookupList()
		{
			// Scoped to the logon user's division; the list differs between divisions.
			SqlParameter parameterDivisionCode = new SqlParameter("@divisioncode", System.Data.SqlDbType.VarChar);
			parameterDivisionCode.Value = LogonUser.LogonUserDivisionCode;

			return StoredProcedure.GetDataTable("dbo.spGetAntibodyTypeLookupList", parameterDivisionCode);
		}

		/// <summary>
		/// Get a table containing all of the records in the AntibodyType table.
		/// </summary>
		/// <returns></returns>
		public static DataTable GetCompleteAntibodyTypeList()
		{
			// Not division scoped, unlike the lookup list above.
			return StoredProcedure.GetDataTable("dbo.spGetCompleteAntibodyTypeList");
		}

		/// <summary>
		/// Returns the antibody types of the logon division that have no antigens.
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetAntibodiesWithoutAntigens()
		{
			SqlParameter parameterDivisionCode = new SqlParameter("@divisioncode", System.Data.SqlDbType.VarChar);
			parameterDivisionCode.Value = LogonUser.LogonUserDivisionCode;

			return StoredProcedure.GetDataTable("dbo.spGetAntibodiesWithoutAntigens", parameterDivisionCode);
		}

		/// <summary>
		/// Returns a list of all antibody types
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetAntibodyType()
		{
			return StoredProcedure.GetDataTable("dbo.spGetAntibodyTypeList");
		}

		/// <summary>
		/// Returns a list of antibody parameters
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetAntibodyParameterById(int antibodyTypeId)
		{

			// The type id parameter is declared with DbType.Int16, so an id outside the short
			// range cannot be sent as given.
			SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@divisioncode", System.Data.SqlDbType.VarChar),
				new SqlParameter("@antibodytypeid", DbType.Int16)
			};

			// Values are set by position, so they must stay in the order the parameters are
			// declared.
			parameters[0].Value = LogonUser.LogonUserDivisionCode;
			parameters[1].Value = antibodyTypeId;
			return StoredProcedure.GetDataTable("dbo.spGetAntibodyParameterByID", parameters);
		}

		/// <summary>
		/// Maintain the Antibody Type table.
		/// </summary>
		/// <param name="dtAntibodies">DataTable</param>
		/// <returns>Bool</returns>
		public static bool SaveAntibodyTypes(DataTable dtAntibodies)
		{
			StoredProcedure sp = new StoredProcedure();
			// One transactional call; a return value of zero is the only result treated as
			// success.
			int returnValue = (int)sp.TransactionalGetValue("dbo.spUpdateAntibodyTypes", dtAntibodies);
			return returnValue == 0;
		}

		/// <summary>
		/// Populates a dataset with a list of all Blood Test Types where the TestTypeMethodCode = Antigen.
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetAntigenTest()
		{
			return StoredProcedure.GetDataTable("dbo.spGetAntigenTest");
		}

		/// <summary>
		/// GetAntibodiesForAntigenType
		/// </summary>
		/// <param name="antigenTypeId">Int</param>
		/// <returns>DataTable</returns>
		public static DataTable GetAntibodiesForAntigenType(int antigenTypeId)
		{
			// MakeParameter infers the parameter type from the int argument here, unlike the
			// explicitly typed parameters elsewhere.
			return StoredProcedure.GetDataTable("dbo.spGetAntibodiesForAntigenType", StoredProcedure.MakeParameter("@antigentypeid", antigenTypeId));
		}
	}
}
