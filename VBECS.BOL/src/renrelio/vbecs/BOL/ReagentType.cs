using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A reagent type (antisera, cells, antiglobulin, ...), by id and name.
	/// </summary>
	public class ReagentType
	{
		public int ReagentTypeId { get; set; }

		public string ReagentTypeName { get; set; }

		public static DataTable GetReagentTypes()
		{
			return DAL.Reagent.GetReagentTypes();
		}

		public static DataTable GetDailyQCReagentTypes(string divisionCode)
		{
			return DAL.Reagent.GetDailyQCReagentTypes(divisionCode);
		}
	}
}
