namespace renrelio.vbecs.Common
{
	/// <summary>
	/// How a unit's label identifies it: by its eye-readable unit id (Codabar labels, label type
	/// C) or by the label's product code and division id (ISBT 128 labels, label type I).
	/// </summary>
	public enum BarcodeType
	{
		Eye,
		Label
	}
}
