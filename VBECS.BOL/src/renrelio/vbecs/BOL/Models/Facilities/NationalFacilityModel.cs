/*
 * Each facility's GUID, name and FDA registration number are stored by the constructor as given,
 * without checks, and the private setters keep them unchanged.
 */
using System;

namespace renrelio.vbecs.BOL.Models.Facilities
{
	/// <summary>
	/// A facility of the national table.
	/// </summary>
	public class NationalFacilityModel
	{
		public NationalFacilityModel(Guid facilityGuid, string facilityName, string fdaRegistrationNumber)
		{
			FacilityGuid = facilityGuid;
			FacilityName = facilityName;
			FdaRegistrationNumber = fdaRegistrationNumber;
		}

		public Guid FacilityGuid { get; private set; }

		public string FacilityName { get; private set; }

		public string FdaRegistrationNumber { get; private set; }
	}
}
