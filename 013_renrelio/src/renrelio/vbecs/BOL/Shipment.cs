using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Shipments of blood units in and out of the division.
	/// </summary>
	public class Shipment
	{
		public static DataTable GetIncomingShipments(DateTime startDate, DateTime endDate)
		{
			return DAL.Shipment.GetShipments(startDate, endDate, true);
		}

		public static DataTable GetOutgoingShipments(DateTime startDate, DateTime endDate)
		{
			return DAL.Shipment.GetShipments(startDate, endDate, false);
		}
	}
}
