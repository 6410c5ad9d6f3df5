using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The assignments of units to patients' ordered components.
	/// </summary>
	public class OrderedUnit
	{
		/// <summary>
		/// The columns dbo.spReleaseOrderedUnitsByBloodUnit takes to release a unit's
		/// assignments.
		/// </summary>
		public static DataTable GetEmptyOrderedUnitDataTable()
		{
			DataTable table = new DataTable("OrderedUnit");
			table.Columns.Add("BloodUnitGuid", typeof(Guid));
			table.Columns.Add("ReleaseTechId", typeof(string));
			table.Columns.Add("ReleaseDate", typeof(DateTime));
			table.Columns.Add("LastUpdateUser", typeof(string));
			table.Columns.Add("RowVersion", typeof(byte[]));
			table.Columns.Add("DivisionCode", typeof(string));
			return table;
		}

		/// <summary>
		/// Tells the blood product system (BCE) the new state of the unit's assignment to the
		/// patient's ordered component.
		/// </summary>
		public void UpdateAndSaveBce(Guid bloodUnitGuid, Guid patientGuid, Guid orderedComponentGuid, string issueToLocationName, HL7BPDispenseStatus dispenseStatus)
		{
			VbecsBpsMessage.ConstructAndSendMessage(bloodUnitGuid, patientGuid, orderedComponentGuid, issueToLocationName, dispenseStatus);
		}
	}
}
