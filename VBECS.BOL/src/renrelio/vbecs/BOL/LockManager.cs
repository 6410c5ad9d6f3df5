using System;
using System.Collections;
using System.Collections.Generic;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The record locks of one form, and which forms share a base form's locks. A child form
	/// shown from a locked parent is on the parent's (base form's) lock alert list; when the base
	/// form's locks expire, its id goes on ExpiredBaseLockedFormIds and every form of the chain
	/// closes.
	/// </summary>
	public class LockManager
	{
		private static readonly Dictionary<int, int> _lockAlertList = new Dictionary<int, int>();
		private static readonly List<int> _expiredBaseLockedFormIds = new List<int>();

		private readonly int _lockedFormId;
		private readonly int _lockInactivityTimeoutMin;
		private readonly Dictionary<Guid, Lock> _locks = new Dictionary<Guid, Lock>();
		private readonly ArrayList _recordGuids = new ArrayList();

		public LockManager(int lockedFormId, int baseLockedFormId, int lockInactivityTimeoutMin)
		{
			_lockedFormId = lockedFormId;
			BaseLockedFormId = baseLockedFormId;
			_lockInactivityTimeoutMin = lockInactivityTimeoutMin;
			LockFunction = LockFunctions.BaseFormLock;
		}

		/// <summary>
		/// The form whose locks this form shares (its own id when it is the base).
		/// </summary>
		public int BaseLockedFormId { get; set; }

		/// <summary>
		/// The function the form locks for; BaseFormLock until the form names one.
		/// </summary>
		public LockFunctions LockFunction { get; set; }

		/// <summary>
		/// The records the form locks with SetLocks.
		/// </summary>
		public ArrayList RecordGuids
		{
			get { return _recordGuids; }
		}

		/// <summary>
		/// The number of locks the form holds.
		/// </summary>
		public int LockCount
		{
			get { return _locks.Count; }
		}

		/// <summary>
		/// True for a form that takes part in locking: it names a lock function, or shares a base
		/// form's locks.
		/// </summary>
		public bool IsLockCarrier(int lockedFormId)
		{
			lock (_lockAlertList)
				return LockFunction != LockFunctions.BaseFormLock || _lockAlertList.ContainsKey(lockedFormId);
		}

		/// <summary>
		/// True when the form holds a lock on the record already (given back in existingLock).
		/// </summary>
		public bool IsRecordAlreadyLockedInUC(Guid recordGuid, out Lock existingLock)
		{
			return _locks.TryGetValue(recordGuid, out existingLock);
		}

		/// <summary>
		/// Locks the record for the form; the lock is the form's when it shows no conflict.
		/// </summary>
		public Lock LockRecord(Guid recordGuid, bool multiDivisionLock)
		{
			Lock recordLock = new Lock(DAL.LockManager.LockRecord(recordGuid, _lockedFormId, LockFunction, multiDivisionLock, BaseLockedFormId, _lockInactivityTimeoutMin));
			if (!recordLock.LockConflictIndicator(_lockedFormId))
				_locks[recordGuid] = recordLock;
			return recordLock;
		}

		/// <summary>
		/// Locks the form's use case (its lock function), about the record where one is given.
		/// </summary>
		public Lock LockUseCase(Guid lockedRecordGuid, bool multiDivisionLock)
		{
			Lock useCaseLock = new Lock(DAL.LockManager.LockUseCase(lockedRecordGuid, (int)LockFunction, _lockedFormId, LockFunction, multiDivisionLock, BaseLockedFormId, _lockInactivityTimeoutMin));
			if (!useCaseLock.LockConflictIndicator(_lockedFormId))
				_locks[lockedRecordGuid] = useCaseLock;
			return useCaseLock;
		}

		/// <summary>
		/// Releases the form's locks of the function.
		/// </summary>
		public void UnlockAllRecordsForUseCaseUser(LockFunctions lockFunction, int lockedFormId, int baseLockedFormId)
		{
			DAL.LockManager.UnlockAllRecordsForUseCaseUser(LogonUser.LogonUserName, lockFunction, lockedFormId, baseLockedFormId);
			_locks.Clear();
		}

		/// <summary>
		/// Releases every lock the form holds.
		/// </summary>
		public void UnlockRecords()
		{
			if (_locks.Count > 0)
				DAL.LockManager.UnlockRecords(new ArrayList(_locks.Keys), _lockedFormId, LockFunction);
			_locks.Clear();
		}

		/// <summary>
		/// Releases the form's locks of the records.
		/// </summary>
		public void UnlockRecords(Guid[] recordGuids, int lockedFormId, LockFunctions lockFunction)
		{
			DAL.LockManager.UnlockRecords(recordGuids, lockedFormId, lockFunction);
			foreach (Guid recordGuid in recordGuids)
				_locks.Remove(recordGuid);
		}

		/// <summary>
		/// Puts a form on its base form's lock alert list.
		/// </summary>
		public static void AddToLockAlertList(int baseLockedFormId, int lockedFormId)
		{
			lock (_lockAlertList)
				_lockAlertList[lockedFormId] = baseLockedFormId;
		}

		public static void RemoveFromLockAlertList(int lockedFormId)
		{
			lock (_lockAlertList)
				_lockAlertList.Remove(lockedFormId);
		}

		/// <summary>
		/// True when no form other than the base form itself is on its lock alert list.
		/// </summary>
		public static bool AllLockAlertFormsAreClosed(int baseLockedFormId)
		{
			lock (_lockAlertList)
			{
				foreach (KeyValuePair<int, int> form in _lockAlertList)
				{
					if (form.Value == baseLockedFormId && form.Key != baseLockedFormId)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// The base forms whose locks expired.
		/// </summary>
		public static List<int> ExpiredBaseLockedFormIds
		{
			get { return _expiredBaseLockedFormIds; }
		}

		public static bool HasBaseLockTimedout(int baseLockedFormId)
		{
			return _expiredBaseLockedFormIds.Contains(baseLockedFormId);
		}

		/// <summary>
		/// Releases the user's locks of this session (or, with allSessions, of all his sessions).
		/// </summary>
		public static void UnlockAllRecordsForUser(string userName, bool allSessions)
		{
			DAL.LockManager.UnlockAllRecordsForUser(userName, allSessions);
		}
	}
}
