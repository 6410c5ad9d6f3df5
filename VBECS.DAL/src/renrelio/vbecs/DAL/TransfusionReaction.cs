using System;
using System.Collections;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Transfusion reaction workups: the workup of an ordered test, the patient's transfusions it
	/// implicates, their reactions, comments, symptoms and serologic results, and the lists they
	/// are chosen from.
	/// </summary>
	public class TransfusionReaction
	{
		/// <summary>
		/// The workup of the ordered test (one row, or none when it is not started).
		/// </summary>
		public static DataTable GetPatientTransfusionReaction(Guid orderedTestGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetPatientTransfusionReaction", StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid));
		}

		/// <summary>
		/// The transfusion reactions (units) the workup implicates.
		/// </summary>
		public static DataTable GetTransfusionReactions(Guid patientTransfusionReactionGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetTransfusionReactions", StoredProcedure.MakeParameter("@patienttransfusionreactionguid", patientTransfusionReactionGuid));
		}

		/// <summary>
		/// The comments of the transfusion or of the workup.
		/// </summary>
		public static DataTable GetComments(Guid patientTransfusionGuid, Guid patientTransfusionReactionGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetPatientTransfusionComments",
				StoredProcedure.MakeParameter("@patienttransfusionguid", patientTransfusionGuid),
				StoredProcedure.MakeParameter("@patienttransfusionreactionguid", patientTransfusionReactionGuid));
		}

		/// <summary>
		/// The hemolysis inspection results (HemolysisInspectionCode, HemolysisInspectionText).
		/// </summary>
		public static DataTable GetHemolysisInspections()
		{
			return StoredProcedure.GetDataTable("dbo.spGetHemolysisInspectionList");
		}

		/// <summary>
		/// The symptoms a patient may show (PatientSymptomId, PatientSymptomText).
		/// </summary>
		public static DataTable GetPatientSymptoms()
		{
			return StoredProcedure.GetDataTable("dbo.spGetPatientSymptomList");
		}

		/// <summary>
		/// Saves a step of the workup in one transaction: the workup row first, then the tables of
		/// the step (reactions, comments, symptoms, serologic results), each with its procedure.
		/// </summary>
		public static void Save(DataTable workup, IList storedProcNames, IList dataTables, UpdateFunction lastUpdateFunction)
		{
			ArrayList procs = new ArrayList();
			ArrayList tables = new ArrayList();
			procs.Add(workup.Rows[0].IsNull("RowVersion") ? "dbo.spInsertPatientTransfusionReaction" : "dbo.spUpdatePatientTransfusionReaction");
			tables.Add(Utility.AppendLastUpdateInformation(workup, lastUpdateFunction));
			for (int i = 0; i < storedProcNames.Count; i++)
			{
				procs.Add(storedProcNames[i]);
				tables.Add(Utility.AppendLastUpdateInformation((DataTable)dataTables[i], lastUpdateFunction));
			}
			new StoredProcedure().TransactionalGetValue(procs, tables);
		}

		/// <summary>
		/// Invalidates the workup.
		/// </summary>
		public static void Invalidate(Guid patientTransfusionReactionGuid, byte[] rowVersion, UpdateFunction lastUpdateFunction)
		{
			new StoredProcedure().TransactionalGetValue(VbecsStoredProcs.InvalidateTransfusionReactionWorkup.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.InvalidateTransfusionReactionWorkup.patienttransfusionreactionguid, patientTransfusionReactionGuid),
				StoredProcedure.MakeParameter(VbecsStoredProcs.InvalidateTransfusionReactionWorkup.divisioncode, LogonUser.LogonUserDivisionCode),
				StoredProcedure.MakeParameter(VbecsStoredProcs.InvalidateTransfusionReactionWorkup.rowversion, rowVersion, SqlDbType.Timestamp),
				StoredProcedure.MakeParameter(VbecsStoredProcs.InvalidateTransfusionReactionWorkup.lastupdatefunctionid, (int)lastUpdateFunction),
				StoredProcedure.MakeLastUpdateUserSqlParam());
		}
	}
}
