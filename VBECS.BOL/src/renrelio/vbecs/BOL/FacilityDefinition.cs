/*
 * Loads a facility of the national table by its guid through LocalSupplier and keeps only its
 * trimmed FDA registration number. GetByGuid is the only way to build one.
 */
using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A facility of the national table.
	/// </summary>
	public class FacilityDefinition
	{
		private FacilityDefinition(DataRow facilityRow)
		{
			FdaRegistrationNumber = facilityRow["FdaRegistrationNumber"].ToString().Trim();
		}

		public string FdaRegistrationNumber { get; private set; }

		public static FacilityDefinition GetByGuid(Guid facilityGuid)
		{
			return new FacilityDefinition(LocalSupplier.GetFacilityDefinitionByGuid(facilityGuid));
		}
	}
}
