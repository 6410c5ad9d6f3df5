using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A test ordered for a patient, with the patient.
	/// </summary>
	public class OrderedTest
	{
		/// <summary>
		/// The ordered test of its order, read from the database.
		/// </summary>
		public OrderedTest(Guid orderedTestGuid, Guid patientOrderGuid)
			: this(DAL.OrderedTest.GetOrderedTest(orderedTestGuid, patientOrderGuid))
		{
		}

		/// <summary>
		/// The ordered test of a row with its columns and its patient's (as the pending-task
		/// list gives them).
		/// </summary>
		public OrderedTest(DataRow orderedTestRow)
		{
			OrderedTestGuid = (Guid)orderedTestRow["OrderedTestGuid"];
			PatientOrderGuid = (Guid)orderedTestRow["PatientOrderGuid"];
			PatientGuid = (Guid)orderedTestRow["PatientGuid"];
			Patient = new Patient(orderedTestRow);
		}

		public Guid OrderedTestGuid { get; private set; }

		public Guid PatientOrderGuid { get; private set; }

		public Guid PatientGuid { get; private set; }

		public Patient Patient { get; private set; }
	}
}
