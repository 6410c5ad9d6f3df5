using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Shipments of blood units in and out of the division.
	/// </summary>
	public class Shipment
	{
		/// <summary>
		/// The incoming shipment of a unit's row (IncomingShipmentGuid, ShipmentDate,
		/// LocalSupplierGuid).
		/// </summary>
		public Shipment(DataRow bloodUnitRow)
		{
			ShipmentGuid = Division.Value(bloodUnitRow, "IncomingShipmentGuid").ToGuid();
			ShipmentDate = Division.Value(bloodUnitRow, "ShipmentDate").ToDateTime();
			LocalSupplierGuid = Division.Value(bloodUnitRow, "LocalSupplierGuid").ToGuid();
		}

		public Guid ShipmentGuid { get; set; }

		public DateTime ShipmentDate { get; private set; }

		public Guid LocalSupplierGuid { get; private set; }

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
