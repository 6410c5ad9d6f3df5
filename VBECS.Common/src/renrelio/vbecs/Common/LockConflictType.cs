namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Why a record could not be locked, stored by its number as LockConflictIndicator; the data
	/// layer marks a lock it finds with the default, and the pending-test procedures name the
	/// test that holds the record.
	/// </summary>
	public enum LockConflictType
	{
		LockConflictDefault = 1,
		NoRecordsFound,
		AnotherUserLockedRecord,
		SameUserLockedRecordInDifferentArea,
		PendingTestDrawnConflictByUnitId,
		PendingTestCrossmatchConflictByUnitId,
		PendingTestDrawnConflictBySpecimenResultGuid,
		PendingTestCrossmatchConflictBySpecimenResultGuid,
		PendingTestDrawnConflictBySpecimenId,
		PendingTestCrossmatchConflictBySpecimenId
	}
}
