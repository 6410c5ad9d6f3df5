using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The alerts a division prints.
	/// </summary>
	public class DivisionAlerts
	{
		/// <summary>
		/// The kinds of order alert a division can print.
		/// </summary>
		public static DataTable GetOrderAlertTypeList()
		{
			return DAL.ReferenceData.GetOrderAlertTypes();
		}
	}
}
