/*
 * Loads one reagent lot and its type from the reagent data layer, or lists the division's lots of
 * one type.
 */
using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A reagent lot of the division's inventory, with its type.
	/// </summary>
	public class Reagent
	{
		/// <summary>
		/// Starts with an empty name and a blank type, so the loading constructor can fill the
		/// type's fields in place.
		/// </summary>
		public Reagent()
		{
			ReagentType = new ReagentType();
			ReagentName = string.Empty;
		}

		public Reagent(Guid reagentGuid) : this()
		{
			DataRow row = DAL.Reagent.GetReagent(reagentGuid);
			ReagentGuid = reagentGuid;
			ReagentName = row["ReagentName"].ToString().Trim();
			// The cast throws if the row's ReagentTypeId is DBNull or is not an int.
			ReagentType.ReagentTypeId = (int)row["ReagentTypeId"];
			ReagentType.ReagentTypeName = row["ReagentTypeName"].ToString().Trim();
		}

		public Guid ReagentGuid { get; set; }

		public string ReagentName { get; private set; }

		public ReagentType ReagentType { get; private set; }

		public static DataTable GetReagentsByType(string divisionCode, int reagentTypeId)
		{
			return DAL.Reagent.GetReagentsByType(divisionCode, reagentTypeId);
		}
	}
}
