using System;
using System.Collections;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The transfusion reaction workup of an ordered test (TRW): the pre- and post-transfusion
	/// specimens checked, the transfusions (units) implicated, the patient's symptoms and the
	/// serologic tests, saved a step at a time (PartialSaveId) until the workup is complete.
	/// </summary>
	public class PatientTransfusionReaction : BaseBusinessObject
	{
		/// <summary>
		/// The workup of the ordered test, new where none was started.
		/// </summary>
		public PatientTransfusionReaction(Guid orderedTestGuid)
		{
			OrderedTestGuid = orderedTestGuid;
			DataTable workup = DAL.TransfusionReaction.GetPatientTransfusionReaction(orderedTestGuid);
			if (workup.Rows.Count > 0)
			{
				LoadFromDataRow(workup.Rows[0]);
				return;
			}
			IsNew = true;
			PatientTransfusionReactionGuid = Guid.NewGuid();
		}

		public Guid PatientTransfusionReactionGuid { get; private set; }

		public Guid OrderedTestGuid { get; private set; }

		public Guid PatientGuid { get; set; }

		public DateTime EntryDateTime { get; set; }

		/// <summary>
		/// When the reaction was noted, and when it was investigated.
		/// </summary>
		public DateTime DateReactionNoted { get; set; }

		public DateTime DateInvestigated { get; set; }

		/// <summary>
		/// Login id of the technologist who began the workup.
		/// </summary>
		public string EntryTechId { get; set; }

		/// <summary>
		/// The pre-transfusion specimen; empty where it was not available.
		/// </summary>
		public Guid PreSpecimenGuid { get; set; }

		public Guid PostSpecimenGuid { get; set; }

		public string PreHemolysisCode { get; set; }

		public string PostHemolysisCode { get; set; }

		public PatientTransfusionPartialSaveId PartialSaveId { get; private set; }

		/// <summary>
		/// The units (transfusions) the workup implicates, as TransfusionReaction records.
		/// </summary>
		public ArrayList GetTransfusionReactionRecords()
		{
			ArrayList reactions = new ArrayList();
			if (!IsNew)
			{
				foreach (DataRow reaction in DAL.TransfusionReaction.GetTransfusionReactions(PatientTransfusionReactionGuid).Rows)
					reactions.Add(new TransfusionReaction(reaction));
			}
			return reactions;
		}

		/// <summary>
		/// The patient's transfusions the workup implicates.
		/// </summary>
		public ArrayList GetImplicatedTransfusionRecords()
		{
			ArrayList implicated = new ArrayList();
			ArrayList reactions = GetTransfusionReactionRecords();
			foreach (PatientTransfusion transfusion in PatientTransfusion.GetPatientTransfusionRecords(PatientGuid))
			{
				foreach (TransfusionReaction reaction in reactions)
				{
					if (reaction.PatientTransfusionGuid == transfusion.PatientTransfusionGuid)
						implicated.Add(transfusion);
				}
			}
			return implicated;
		}

		/// <summary>
		/// Saves the workup as far as the step reached, with the step's comments, implicated
		/// units (reactions) and details (a PatientSymptom or SerologicTest table), in one
		/// transaction.
		/// </summary>
		public void Save(PatientTransfusionPartialSaveId stepReached, IList comments, IList reactions, DataTable details)
		{
			PartialSaveId = stepReached;
			DataTable workup = new DataTable("PatientTransfusionReaction");
			workup.Rows.Add(LoadDataRowFromThis(AddWorkupColumns(workup).NewRow()));

			ArrayList storedProcNames = new ArrayList();
			ArrayList dataTables = new ArrayList();
			if (comments != null && comments.Count > 0)
			{
				storedProcNames.Add("dbo.spInsertPatientTransfusionComment");
				dataTables.Add(PatientTransfusionComment.GetSaveTable(comments));
			}
			if (reactions != null && reactions.Count > 0)
			{
				storedProcNames.Add(VbecsStoredProcs.InsertTransfusionReaction.StoredProcName);
				dataTables.Add(TransfusionReaction.GetSaveTable(reactions));
			}
			if (details != null && details.Rows.Count > 0)
			{
				storedProcNames.Add(details.TableName == "PatientSymptom" ? "dbo.spInsertPatientTransfusionSymptom" : "dbo.spInsertTransfusionReactionTest");
				dataTables.Add(details);
			}
			DAL.TransfusionReaction.Save(workup, storedProcNames, dataTables, UpdateFunction.TransfusionReactionWorkup);
			IsNew = IsDirty = false;
		}

		/// <summary>
		/// Invalidates the workup of the ordered test.
		/// </summary>
		public void Invalidate(OrderedTest orderedTest)
		{
			DAL.TransfusionReaction.Invalidate(PatientTransfusionReactionGuid, RowVersion, UpdateFunction.TransfusionReactionWorkup);
		}

		/// <summary>
		/// The hemolysis inspection results, each an ArrayList of code and text.
		/// </summary>
		public static ArrayList GetHemolysisInspectionList()
		{
			return ToPairs(DAL.TransfusionReaction.GetHemolysisInspections());
		}

		/// <summary>
		/// The symptoms a patient may show, each an ArrayList of id and text.
		/// </summary>
		public static ArrayList GetPatientSymptomList()
		{
			return ToPairs(DAL.TransfusionReaction.GetPatientSymptoms());
		}

		private static ArrayList ToPairs(DataTable table)
		{
			ArrayList pairs = new ArrayList(table.Rows.Count);
			foreach (DataRow row in table.Rows)
				pairs.Add(new ArrayList(new object[] { row[0], row[1] }));
			return pairs;
		}

		private static DataTable AddWorkupColumns(DataTable workup)
		{
			foreach (string column in new string[] { "PatientTransfusionReactionGuid", "OrderedTestGuid", "PatientGuid", "PreSpecimenGuid", "PostSpecimenGuid" })
				workup.Columns.Add(column, typeof(Guid));
			foreach (string column in new string[] { "EntryDateTime", "DateReactionNoted", "DateInvestigated" })
				workup.Columns.Add(column, typeof(DateTime));
			workup.Columns.Add("EntryTechId");
			workup.Columns.Add("PreHemolysisCode");
			workup.Columns.Add("PostHemolysisCode");
			workup.Columns.Add("PartialSaveId", typeof(int));
			workup.Columns.Add("RowVersion", typeof(byte[]));
			return workup;
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			PatientTransfusionReactionGuid = (Guid)dtRow["PatientTransfusionReactionGuid"];
			PatientGuid = (Guid)dtRow["PatientGuid"];
			EntryDateTime = StDbNullConvert.ToDateTime(dtRow["EntryDateTime"]);
			DateReactionNoted = StDbNullConvert.ToDateTime(dtRow["DateReactionNoted"]);
			DateInvestigated = StDbNullConvert.ToDateTime(dtRow["DateInvestigated"]);
			EntryTechId = StDbNullConvert.ToString(dtRow["EntryTechId"]);
			PreSpecimenGuid = StDbNullConvert.ToGuid(dtRow["PreSpecimenGuid"]);
			PostSpecimenGuid = StDbNullConvert.ToGuid(dtRow["PostSpecimenGuid"]);
			PreHemolysisCode = StDbNullConvert.ToString(dtRow["PreHemolysisCode"]);
			PostHemolysisCode = StDbNullConvert.ToString(dtRow["PostHemolysisCode"]);
			PartialSaveId = (PatientTransfusionPartialSaveId)StDbNullConvert.ToInt32(dtRow["PartialSaveId"]);
			RowVersion = StDbNullConvert.ToRowversion(dtRow["RowVersion"]);
			IsNew = IsDirty = false;
		}

		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow["PatientTransfusionReactionGuid"] = PatientTransfusionReactionGuid;
			dtRow["OrderedTestGuid"] = OrderedTestGuid;
			dtRow["PatientGuid"] = PatientGuid;
			dtRow["PreSpecimenGuid"] = StDbNullConvert.From(PreSpecimenGuid);
			dtRow["PostSpecimenGuid"] = StDbNullConvert.From(PostSpecimenGuid);
			dtRow["EntryDateTime"] = StDbNullConvert.From(EntryDateTime);
			dtRow["DateReactionNoted"] = StDbNullConvert.From(DateReactionNoted);
			dtRow["DateInvestigated"] = StDbNullConvert.From(DateInvestigated);
			dtRow["EntryTechId"] = StDbNullConvert.From(EntryTechId);
			dtRow["PreHemolysisCode"] = StDbNullConvert.From(PreHemolysisCode);
			dtRow["PostHemolysisCode"] = StDbNullConvert.From(PostHemolysisCode);
			dtRow["PartialSaveId"] = (int)PartialSaveId;
			dtRow["RowVersion"] = StDbNullConvert.From(RowVersion);
			return dtRow;
		}
	}
}
