namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The kind of network end point VBECS sends to.
	/// </summary>
	public enum EndPointAddressType
	{
		LABELPRINTER
	}
}
