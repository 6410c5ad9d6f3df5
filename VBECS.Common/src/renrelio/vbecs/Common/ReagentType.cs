namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The reagent types the test-entry grids name, by ReagentTypeId (ids are this project's choice).
	/// </summary>
	public enum ReagentType
	{
		Antisera = 1,
		Anti_IgG = 3,
		Anti_C3d = 4,
		A_B_GEL = 5,
		Cell_II = 6,
		Test_System_Cell = 7,
		Test_System_Serum = 8
	}
}
