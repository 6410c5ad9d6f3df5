namespace renrelio.vbecs.BOL.Models
{
	/// <summary>
	/// An ABO/Rh blood type as lists show it.
	/// </summary>
	public interface IAboRhDisplay
	{
		string BloodTypeRhFactor { get; set; }
		string RhFactorCode { get; set; }
		string BloodTypeCode { get; set; }
		int SortColumn { get; set; }
	}
}
