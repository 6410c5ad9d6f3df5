/*
 * Holds the bag checks for one transfusion implicated in a reaction workup. It turns a list of
 * these objects into the table that the insert runs with. A new object gets a fresh key, and a
 * loaded one keeps the keys stored in its row.
 */
using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A transfusion a reaction workup implicates: its unit's bag returned or not, the bag's
	/// hemolysis and clerical checks, and whether the unit's tag was scanned.
	/// </summary>
	public class TransfusionReaction
	{
		public TransfusionReaction()
		{
			// The setter is private, so the key made here is the one that is saved.
			TransfusionReactionGuid = Guid.NewGuid();
		}

		internal TransfusionReaction(DataRow reactionRow)
		{
			TransfusionReactionGuid = (Guid)reactionRow["TransfusionReactionGuid"];
			PatientTransfusionGuid = (Guid)reactionRow["PatientTransfusionGuid"];
			PatientTransfusionReactionGuid = (Guid)reactionRow["PatientTransfusionReactionGuid"];
			// A DBNull indicator in the row reads as false.
			TagNotScannedIndicator = StDbNullConvert.ToBool(reactionRow["TagNotScannedIndicator"], false);
			BagReturnedIndicator = StDbNullConvert.ToBool(reactionRow["BagReturnedIndicator"], false);
			BagHemolysisInspectionCode = StDbNullConvert.ToString(reactionRow["BagHemolysisInspectionCode"]);
			BagClericalChecksOkIndicator = StDbNullConvert.ToBool(reactionRow["BagClericalChecksOkIndicator"], false);
		}

		public Guid TransfusionReactionGuid { get; private set; }

		public Guid PatientTransfusionGuid { get; set; }

		public Guid PatientTransfusionReactionGuid { get; set; }

		public bool TagNotScannedIndicator { get; set; }

		public bool BagReturnedIndicator { get; set; }

		public string BagHemolysisInspectionCode { get; set; }

		public bool BagClericalChecksOkIndicator { get; set; }

		/// <summary>
		/// The reactions as they are saved (the columns of spInsertTransfusionReaction).
		/// </summary>
		internal static DataTable GetSaveTable(System.Collections.IList reactions)
		{
			DataTable table = new DataTable("TransfusionReaction");
			table.Columns.Add("TransfusionReactionGuid", typeof(Guid));
			table.Columns.Add("PatientTransfusionGuid", typeof(Guid));
			table.Columns.Add("PatientTransfusionReactionGuid", typeof(Guid));
			table.Columns.Add("TagNotScannedIndicator", typeof(bool));
			table.Columns.Add("BagReturnedIndicator", typeof(bool));
			// No type is given, so this column holds strings.
			table.Columns.Add("BagHemolysisInspectionCode");
			table.Columns.Add("BagClericalChecksOkIndicator", typeof(bool));
			// Each item is cast to TransfusionReaction, so a list holding anything else throws.
			// Values are added by position in the column order above. An empty list gives a table
			// with no rows, which SprocTransaction.AddStep leaves out.
			foreach (TransfusionReaction reaction in reactions)
				table.Rows.Add(reaction.TransfusionReactionGuid, reaction.PatientTransfusionGuid, reaction.PatientTransfusionReactionGuid, reaction.TagNotScannedIndicator,
					reaction.BagReturnedIndicator, StDbNullConvert.From(reaction.BagHemolysisInspectionCode), reaction.BagClericalChecksOkIndicator);
			return table;
		}
	}
}
