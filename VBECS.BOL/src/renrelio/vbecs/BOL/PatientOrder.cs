using System;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A patient's order: the patient and the order's GUID.
	/// </summary>
	public abstract class PatientOrder
	{
		public Guid PatientOrderGuid { get; protected set; }

		public Patient Patient { get; protected set; }
	}
}
