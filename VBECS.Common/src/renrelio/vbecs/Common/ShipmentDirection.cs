namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Whether a shipment comes into the division or goes out of it; stored as its number.
	/// </summary>
	public enum ShipmentDirection
	{
		Outgoing = 0,
		Incoming = 1
	}
}
