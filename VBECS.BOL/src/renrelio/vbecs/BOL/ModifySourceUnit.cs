/*
 * Extends BloodUnit for a unit consumed by a modification. Three lists (patient assignments, test
 * results, antigens) are fetched from the data layer by the unit's GUID and cached in fields, so
 * later reads reuse the same list and miss database changes. LoadDataRowFromThis fills a
 * modification source row from the unit's own values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.BOL.Models;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A unit a modification uses up, with the patient assignments, tests and antigen typings
	/// the new units take over from it (each read when first asked for).
	/// </summary>
	public class ModifySourceUnit : BloodUnit
	{
		private List<GetBloodUnitAssignedPatientSpecimensDao> _assignments;
		private List<GetBloodUnitTestResultsDao> _tests;
		private List<SourceUnitAntigen> _antigens;

		public ModifySourceUnit(Guid bloodUnitGuid) : base(bloodUnitGuid)
		{
		}

		public List<GetBloodUnitAssignedPatientSpecimensDao> SourceUnitPatientAssignmentDetails
		{
			// The ?? assignment caches any non-null result, so even an empty list is kept and the
			// query is not run again.
			get { return _assignments ?? (_assignments = DAL.PatientAssignments.GetPatientSpecimenAssignmentDetails(BloodUnitGuid).ToList<GetBloodUnitAssignedPatientSpecimensDao>()); }
		}

		public List<GetBloodUnitTestResultsDao> SourceUnitTests
		{
			get { return _tests ?? (_tests = DAL.BloodUnitTest.GetBloodUnitTestResults(BloodUnitGuid).ToList<GetBloodUnitTestResultsDao>()); }
		}

		public List<SourceUnitAntigen> SourceUnitAntigens
		{
			get { return _antigens ?? (_antigens = DAL.ModificationService.GetSourceUnitAntigens(BloodUnitGuid).ToList<SourceUnitAntigen>()); }
		}

		/// <summary>
		/// The unit's modification source record (dbo.spInsertModificationSource).
		/// </summary>
		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			// A new GUID on every call, so two rows filled from the same unit become two distinct
			// source records.
			dtRow.SetColumnValueIfExists("ModificationSourceGuid", Guid.NewGuid());
			dtRow.SetColumnValueIfExists("SourceBloodUnitGuid", BloodUnitGuid);
			dtRow.SetColumnValueIfExists("OriginalPoolingUnitIndicator", false);
			dtRow.SetColumnValueIfExists("SourceOriginalVolume", OriginalVolume);
			dtRow.SetColumnValueIfExists("SourceBloodProductGuid", BloodProductGuid);
			dtRow.SetColumnValueIfExists("SourceUnitExpirationDate", BloodUnitMedia.UnitExpirationDate);
			// The source record is written as active, from the status code for true.
			dtRow.SetColumnValueIfExists("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(true));
			return dtRow;
		}
	}
}
