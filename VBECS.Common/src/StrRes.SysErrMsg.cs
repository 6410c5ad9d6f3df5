/*
 * Builds system-error message items. Each static method looks up one text under a fixed key and
 * passes it to GetStringResourceItem, tagged as StringResourceType.SystemError, together with any
 * values the caller supplied. The methods are grouped into nested classes, and every key is the
 * nested class name, a dot, then the method name: Locking.ErrorCreatingLock() reads the entry
 * "Locking.ErrorCreatingLock". The methods hold no state of their own and need no call order; they
 * share only _resourceManager and the GetStringResourceItem helper. Each argument is forwarded
 * unchanged, in the order given.
 */
using System.Data;
namespace renrelio.vbecs.Common
{
	public sealed partial class StrRes
	{
		/// <summary>
		/// This class creates VBECS error messages.  All error message text is enclosed in this 
		/// class and is built by specifying string parameters.
		/// </summary>
		public sealed partial class SysErrMsg
		{
			/// <summary>
			/// Provides storage for and execution of common system error messages.
			/// </summary>
			public sealed partial class Common
			{
				/// <summary>
				/// Takes no arguments, so only the SystemError type and the looked-up text reach
				/// GetStringResourceItem. The text is fetched again on every call, because nothing
				/// here keeps the result.
				/// </summary>
				public static StringResourceItem NoRowsUpdated()
				{
					// The key is a string literal and is not derived from the method name.
					// Renaming this method leaves the lookup unchanged, while editing the literal
					// makes the lookup use the new key.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.NoRowsUpdated"));
				}

				/// <summary>
				/// arg0 is typed object, so a number, a name or null is accepted alike. Nothing
				/// here converts or checks it; whatever turns it into message text happens inside
				/// GetStringResourceItem.
				/// </summary>
				public static StringResourceItem NoTablesFoundException(object arg0)
				{
					// The call order is fixed across the whole file: the type first, then the
					// looked-up text, then the caller's values. Every method with arguments
					// follows this shape.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.NoTablesFoundException"), arg0);
				}

				public static StringResourceItem NotImplemented()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.NotImplemented"));
				}

				/// <summary>
				/// Forwards one caller value, the same way as the other single-argument methods;
				/// only the key differs.
				/// </summary>
				public static StringResourceItem PatientDataIsIncorrect(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.PatientDataIsIncorrect"), arg0);
				}

				public static StringResourceItem PatientNameTooLong()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.PatientNameTooLong"));
				}

				/// <summary>
				/// Three values pass through in the given order. RangeError(10, 1, 5) hands
				/// GetStringResourceItem SystemError, the "Common.RangeError" text, then 10, 1 and
				/// 5. Swapping arguments at a call site therefore changes which value lands in each
				/// position of the message.
				/// </summary>
				public static StringResourceItem RangeError(object arg0, object arg1, object arg2)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RangeError"), arg0, arg1, arg2);
				}

				public static StringResourceItem ReactivationError(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.ReactivationError"), arg0);
				}

				public static StringResourceItem ReagentIsNotReactingWithinExpectedParameters()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.ReagentIsNotReactingWithinExpectedParameters"));
				}

				/// <summary>
				/// Two values pass through unchanged and in order. Nothing here names or reorders
				/// them, so call sites must supply them in the order the stored text expects.
				/// </summary>
				public static StringResourceItem RecordIsLockedByAnotherUser(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RecordIsLockedByAnotherUser"), arg0, arg1);
				}

				/// <summary>
				/// Its key shares a prefix with the method above, but it forwards only one value
				/// and reads a separate key. The two methods are not interchangeable.
				/// </summary>
				public static StringResourceItem RecordIsLockedByCurrentUser(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RecordIsLockedByCurrentUser"), arg0);
				}

				/// <summary>
				/// This name and the next differ only in their endings. Each selects its own key,
				/// and neither takes an argument, so the choice of method alone decides which text
				/// is returned.
				/// </summary>
				public static StringResourceItem RecoverableExceptionOccuredWhenOnlyMainFormWasAvailable()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RecoverableExceptionOccuredWhenOnlyMainFormWasAvailable"));
				}

				public static StringResourceItem RecoverableExceptionOccuredWithoutMainForm()
				{
					// Same no-argument shape as the method above; only the
					// "Common.RecoverableExceptionOccuredWithoutMainForm" literal distinguishes
					// the result.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RecoverableExceptionOccuredWithoutMainForm"));
				}

				public static StringResourceItem ReportNotScheduled()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.ReportNotScheduled"));
				}

				/// <summary>
				/// No caller values are forwarded, so the whole message comes from the stored text
				/// for this key.
				/// </summary>
				public static StringResourceItem RequiredDataNotPresentInSelectedItem()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RequiredDataNotPresentInSelectedItem"));
				}

				/// <summary>
				/// One value is forwarded as arg0. Passing null is not rejected here; it reaches
				/// GetStringResourceItem unchanged.
				/// </summary>
				public static StringResourceItem RequiredFieldMissing(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.RequiredFieldMissing"), arg0);
				}

				public static StringResourceItem ScheduleReportFailed()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.ScheduleReportFailed"));
				}

				/// <summary>
				/// This method and the next have the same single-argument shape. They differ only
				/// in the key they read.
				/// </summary>
				public static StringResourceItem SearchToolError(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SearchToolError"), arg0);
				}

				public static StringResourceItem SpecialTestingListError(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SpecialTestingListError"), arg0);
				}

				/// <summary>
				/// Takes no values, so the caller cannot supply any figure or field name;
				/// everything shown comes from the stored text.
				/// </summary>
				public static StringResourceItem StateLength()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.StateLength"));
				}

				public static StringResourceItem SystemConnectError()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemConnectError"));
				}

				/// <summary>
				/// The three SystemErrorInactivate methods here each forward two values. Each reads
				/// its own key, so choosing the wrong one changes the text but not the argument
				/// layout.
				/// </summary>
				public static StringResourceItem SystemErrorInactivateTest(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemErrorInactivateTest"), arg0, arg1);
				}

				public static StringResourceItem SystemErrorInactivateUnit(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemErrorInactivateUnit"), arg0, arg1);
				}

				public static StringResourceItem SystemErrorInactivateUser(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemErrorInactivateUser"), arg0, arg1);
				}

				/// <summary>
				/// A single value is forwarded, unlike the three-value save method further down,
				/// which reads a different key.
				/// </summary>
				public static StringResourceItem SystemErrorWhileSaving(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemErrorWhileSaving"), arg0);
				}

				/// <summary>
				/// These three methods share one shape: three arguments forwarded in order after
				/// the type and the text. SystemRetrieveError("a", "b", "c") passes "a", "b", "c"
				/// in that order, and the same call on SystemSaveError differs only in the key
				/// read.
				/// </summary>
				public static StringResourceItem SystemRetrieveError(object arg0, object arg1, object arg2)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemRetrieveError"), arg0, arg1, arg2);
				}

				public static StringResourceItem SystemSaveError(object arg0, object arg1, object arg2)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemSaveError"), arg0, arg1, arg2);
				}

				/// <summary>
				/// Same three-argument layout as the two methods above, with
				/// "Common.SystemUpdateError" as the key.
				/// </summary>
				public static StringResourceItem SystemUpdateError(object arg0, object arg1, object arg2)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.SystemUpdateError"), arg0, arg1, arg2);
				}

				/// <summary>
				/// Takes no arguments. The key literal must match the stored entry character for
				/// character, because any change in spelling selects a different key.
				/// </summary>
				public static StringResourceItem TableSchemaMismatch()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.TableSchemaMismatch"));
				}

				public static StringResourceItem TestingStatusListError(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.TestingStatusListError"), arg0);
				}

				public static StringResourceItem TimedOutWhileWaitingForGlobalSyncLock()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.TimedOutWhileWaitingForGlobalSyncLock"));
				}

				/// <summary>
				/// The three TooMany methods each forward exactly one value and differ only in
				/// their keys. The value is passed as given, with no count or type check here.
				/// </summary>
				public static StringResourceItem TooManyDataRowsFoundException(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.TooManyDataRowsFoundException"), arg0);
				}

				public static StringResourceItem TooManyRecordsFoundException(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.TooManyRecordsFoundException"), arg0);
				}

				public static StringResourceItem TooManyTablesFoundException(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.TooManyTablesFoundException"), arg0);
				}

				/// <summary>
				/// The value to report is forwarded as object. Whatever the caller failed to
				/// convert reaches the message untouched.
				/// </summary>
				public static StringResourceItem UnableToConvertDSTCodeToEnum(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnableToConvertDSTCodeToEnum"), arg0);
				}

				/// <summary>
				/// This method and UnableToReleaseWin32Mutex take no arguments. They only build
				/// message items; nothing in this file creates, opens or releases a mutex.
				/// </summary>
				public static StringResourceItem UnableToCreateOrOpenWin32Mutex()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnableToCreateOrOpenWin32Mutex"));
				}

				public static StringResourceItem UnableToExportVistALinkConfigurationFromBO(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnableToExportVistALinkConfigurationFromBO"), arg0);
				}
				/// <summary>
				/// Two values are forwarded in order. Callers must keep the order consistent with
				/// the stored text for this key.
				/// </summary>
				public static StringResourceItem UnableToGenerateReportBecauseSomeRulesAreBroken(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnableToGenerateReportBecauseSomeRulesAreBroken"), arg0, arg1);
				}

				public static StringResourceItem UnableToReleaseWin32Mutex()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnableToReleaseWin32Mutex"));
				}

				/// <summary>
				/// Forwards one caller value under the "Common.UnableToSaveInvalidBusinessObject"
				/// key; no validation happens here.
				/// </summary>
				public static StringResourceItem UnableToSaveInvalidBusinessObject(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnableToSaveInvalidBusinessObject"), arg0);
				}

				/// <summary>
				/// The argument is typed object, so callers can pass any value; it goes through
				/// unchanged as the sole formatting value.
				/// </summary>
				public static StringResourceItem UnexpectedException(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnexpectedException"), arg0);
				}

				public static StringResourceItem UnexpectedNullValueFoundInDataRow(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnexpectedNullValueFoundInDataRow"), arg0);
				}

				/// <summary>
				/// The key literal is reproduced exactly as written, including its letter case,
				/// because the lookup uses this exact string.
				/// </summary>
				public static StringResourceItem UnitExistsinDatabase()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnitExistsinDatabase"));
				}

				public static StringResourceItem UnitInFinalStatus()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnitInFinalStatus"));
				}

				public static StringResourceItem UnitNotFound()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnitNotFound"));
				}

				/// <summary>
				/// One value is forwarded. The method itself does not inspect it.
				/// </summary>
				public static StringResourceItem UnitStatusInvalidForModification(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnitStatusInvalidForModification"), arg0);
				}

				/// <summary>
				/// Three values pass through in order, the same way as RangeError and the
				/// System*Error methods.
				/// </summary>
				public static StringResourceItem UnsatisfactoryReagent(object arg0, object arg1, object arg2)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UnsatisfactoryReagent"), arg0, arg1, arg2);
				}

				public static StringResourceItem UpdateFailed(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.UpdateFailed"), arg0);
				}

				/// <summary>
				/// Forwards one value. Nothing here checks for duplicates; this method only builds
				/// the message.
				/// </summary>
				public static StringResourceItem VbecsUserRoleIsAlreadyInTheCollection(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.VbecsUserRoleIsAlreadyInTheCollection"), arg0);
				}

				/// <summary>
				/// The literal "Common.VistaLinkDataAcessFailure" is the lookup key as written. Its
				/// spelling and letter case must stay exactly as they are for the same text to be
				/// found.
				/// </summary>
				public static StringResourceItem VistaLinkDataAcessFailure(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.VistaLinkDataAcessFailure"), arg0);
				}

				public static StringResourceItem VistALinkNetworkFailure()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.VistALinkNetworkFailure"));
				}

				/// <summary>
				/// Takes no arguments, so the message cannot name the missing item; any detail has
				/// to be in the stored text.
				/// </summary>
				public static StringResourceItem VistALinkPrimaryServerInfoWasNotSupplied()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.VistALinkPrimaryServerInfoWasNotSupplied"));
				}

				public static StringResourceItem WholeBloodAndRedBloodCellsOnly()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.WholeBloodAndRedBloodCellsOnly"));
				}
			}
			/// <summary>
			/// Provides text for VBECS Main form error messages.
			/// </summary>
			public sealed class FrmVbecs
			{
				/// <summary>
				/// The only method of this group. Its key prefix "FrmVbecs." matches the nested
				/// class name, as in every other group here.
				/// </summary>
				public static StringResourceItem VistALinkClosed()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("FrmVbecs.VistALinkClosed"));
				}
			}

			/// <summary>
			/// Provides text for VBECS Locking error messages.
			/// </summary>
			public sealed class Locking
			{
				/// <summary>
				/// Keys in this group start with "Locking." and are separate from the
				/// similar-looking "Common.RecordIsLocked..." keys above.
				/// </summary>
				public static StringResourceItem LockFunctionNotSet()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.LockFunctionNotSet"));
				}

				/// <summary>
				/// Two values are forwarded in order. The key differs from
				/// Common.RecordIsLockedByAnotherUser even though both methods take two values.
				/// </summary>
				public static StringResourceItem RecordAlreadyLocked(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.RecordAlreadyLocked"), arg0, arg1);
				}

				public static StringResourceItem RecordLockedInDifferentArea(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.RecordLockedInDifferentArea"), arg0);
				}

				/// <summary>
				/// This method and PendingTestConflictByUnitId have the same one-value shape. Only
				/// the method called decides which key is read, so the caller must pick the one
				/// matching the value it passes.
				/// </summary>
				public static StringResourceItem PendingTestConflictByUnitGuid(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.PendingTestConflictByUnitGuid"), arg0);
				}

				public static StringResourceItem PendingTestConflictByUnitId(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.PendingTestConflictByUnitId"), arg0);
				}

				/// <summary>
				/// Forwards one value under its own key; the argument layout is the same as the two
				/// methods above.
				/// </summary>
				public static StringResourceItem PendingTestConflictForSpecimen(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.PendingTestConflictForSpecimen"), arg0);
				}

				/// <summary>
				/// Takes no arguments, so no detail from the failing operation reaches the message
				/// through this call.
				/// </summary>
				public static StringResourceItem ErrorCreatingLock()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Locking.ErrorCreatingLock"));
				}

			}
			/// <summary>
			/// Provides text for VBECS MUC01 error messages.
			/// </summary>
			public sealed class MUC01
			{
				/// <summary>
				/// Keys in this group start with "MUC01.". Only VbecsAdministratorLogonError takes
				/// arguments.
				/// </summary>
				public static StringResourceItem AnotherInstanceOfVbecsAdminIsRunning()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.AnotherInstanceOfVbecsAdminIsRunning"));
				}

				public static StringResourceItem ConnectionTestFailedDueToCancelledLogon()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.ConnectionTestFailedDueToCancelledLogon"));
				}

				/// <summary>
				/// This method and the next form a pair that differs only by key. Neither takes
				/// values, and the caller chooses which one to use.
				/// </summary>
				public static StringResourceItem ConnectionTestFailedMultipleExceptionsHeader()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.ConnectionTestFailedMultipleExceptionsHeader"));
				}

				public static StringResourceItem ConnectionTestFailedSingleExceptionHeader()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.ConnectionTestFailedSingleExceptionHeader"));
				}

				public static StringResourceItem IncompatibleVistALinkProtocol()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.IncompatibleVistALinkProtocol"));
				}

				public static StringResourceItem UserIsNotAdminAndNotAuthorized()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.UserIsNotAdminAndNotAuthorized"));
				}

				/// <summary>
				/// The only method in this group that forwards values. Two arguments pass through
				/// in order after the looked-up text.
				/// </summary>
				public static StringResourceItem VbecsAdministratorLogonError(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.VbecsAdministratorLogonError"), arg0, arg1);
				}

				public static StringResourceItem VbecsIsRunningOnTheServer()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC01.VbecsIsRunningOnTheServer"));
				}
			}
			/// <summary>
			/// Provides text for VBECS MUC02 error messages.
			/// </summary>
			public sealed class MUC02
			{
				/// <summary>
				/// Forwards one value. Whatever row count or other data the caller has is passed as
				/// object without checks.
				/// </summary>
				public static StringResourceItem DivisionBaseUpdateInvalidInputRowCount(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC02.DivisionBaseUpdateInvalidInputRowCount"), arg0);
				}

				public static StringResourceItem FacilityDefinitionNotFoundInNationalTable(object arg0)
				{
					// Same one-value shape as the method above, reading the
					// "MUC02.FacilityDefinitionNotFoundInNationalTable" key.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC02.FacilityDefinitionNotFoundInNationalTable"), arg0);
				}
			}

			/// <summary>
			/// Provides text for VBECS MUC03 error messages.
			/// </summary>
			public sealed class MUC03
			{
				/// <summary>
				/// The single method of this group forwards one value under the
				/// "MUC03.UsersGroupDoesNotExist" key.
				/// </summary>
				public static StringResourceItem UsersGroupDoesNotExist(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("MUC03.UsersGroupDoesNotExist"), arg0);
				}
			}
			/// <summary>
			/// Provides text for VBECS UC001 error messages.
			/// </summary>
			public sealed class UC001
			{
				/// <summary>
				/// Every method in this group of fifteen takes no arguments, so each result depends
				/// only on its key. Keys keep their own letter case, as "UC001.ABORhNotFound" and
				/// "UC001.IncorrectABORH" show.
				/// </summary>
				public static StringResourceItem ABORhNotFound()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.ABORhNotFound"));
				}

				public static StringResourceItem AddUnitToList()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.AddUnitToList"));
				}

				/// <summary>
				/// No length or count is passed in. Any figure in the message comes from the stored
				/// text alone.
				/// </summary>
				public static StringResourceItem EightCharactersRequiredForProductCode()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.EightCharactersRequiredForProductCode"));
				}

				public static StringResourceItem IncorrectABORH()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.IncorrectABORH"));
				}

				public static StringResourceItem IncorrectUnitID()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.IncorrectUnitID"));
				}

				public static StringResourceItem InvalidExpirationDate()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.InvalidExpirationDate"));
				}

				/// <summary>
				/// Reads a separate key from InvalidExpirationDate just above, so the two methods
				/// return different texts even though neither takes arguments.
				/// </summary>
				public static StringResourceItem InvalidExpirationDateMaxStorageTime()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.InvalidExpirationDateMaxStorageTime"));
				}

				public static StringResourceItem InvalidProductCode()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.InvalidProductCode"));
				}

				public static StringResourceItem InvalidDonationTypeCode()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.InvalidDonationTypeCode"));
				}

				public static StringResourceItem NoAuthorityToAddNewProduct()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.NoAuthorityToAddNewProduct"));
				}

				public static StringResourceItem NoDiseaseMarkerTesting()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.NoDiseaseMarkerTesting"));
				}

				public static StringResourceItem NoDonationType()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.NoDonationType"));
				}

				public static StringResourceItem NoPatientFound()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.NoPatientFound"));
				}

				public static StringResourceItem ProductCodeNoMatchShipmentType()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.ProductCodeNoMatchShipmentType"));
				}

				public static StringResourceItem ProductNotActive()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC001.ProductNotActive"));
				}
			}
			/// <summary>
			/// Provides text for VBECS UC003 error messages.
			/// </summary>
			public sealed class UC003
			{
				/// <summary>
				/// All four methods of this group take no arguments and read "UC003."-prefixed
				/// keys.
				/// </summary>
				public static StringResourceItem ChosenOrder()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC003.ChosenOrder"));
				}

				public static StringResourceItem CrossmatchError()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC003.CrossmatchError"));
				}

				public static StringResourceItem DateEntryError()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC003.DateEntryError"));
				}

				public static StringResourceItem InvalidUnitRemoval()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC003.InvalidUnitRemoval"));
				}
			}
			/// <summary>
			/// Provides text for VBECS UC006 error messages.
			/// </summary>
			public sealed class UC006
			{
				/// <summary>
				/// Forwards one value, the same way as
				/// MUC02.DivisionBaseUpdateInvalidInputRowCount, but it reads a key under "UC006.".
				/// </summary>
				public static StringResourceItem FacilityObjUpdateFailedDueToInvalidRowCount(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC006.FacilityObjUpdateFailedDueToInvalidRowCount"), arg0);
				}
			}
			/// <summary>
			/// Provides text for VBECS UC008 error messages.
			/// </summary>
			public sealed class UC008
			{
				/// <summary>
				/// The single method of this group forwards one value under the
				/// "UC008.SupplierError" key.
				/// </summary>
				public static StringResourceItem SupplierError(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC008.SupplierError"), arg0);
				}
			}
			/// <summary>
			/// Provides text for VBECS UC011 error messages.
			/// </summary>
			public sealed class UC011
			{
				/// <summary>
				/// AddError takes nothing, while AddErrorDebug below forwards one value. They read
				/// separate keys, so callers choose between them by the method they call.
				/// </summary>
				public static StringResourceItem AddError()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.AddError"));
				}

				public static StringResourceItem AddErrorDebug(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.AddErrorDebug"), arg0);
				}

				public static StringResourceItem InvalidData()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.InvalidData"));
				}

				/// <summary>
				/// Forwards one value. It is the only other method in this group, besides
				/// AddErrorDebug, that takes an argument.
				/// </summary>
				public static StringResourceItem InvoiceAlreadyOpen(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.InvoiceAlreadyOpen"), arg0);
				}

				public static StringResourceItem UnitOnPendingShipment()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.UnitOnPendingShipment"));
				}

				public static StringResourceItem UpdateError()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.UpdateError"));
				}

				public static StringResourceItem UserNotAuthorized()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC011.UserNotAuthorized"));
				}
			}
			/// <summary>
			/// Provides text for VBECS UC013 error messages.
			/// </summary>
			public sealed class UC013
			{
				/// <summary>
				/// Keys here start with "UC013.". Only UnitHasActiveChildren forwards a value.
				/// </summary>
				public static StringResourceItem NoPreviousStatus()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC013.NoPreviousStatus"));
				}

				public static StringResourceItem TransfusionOnlyDivision()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC013.TransfusionOnlyDivision"));
				}

				/// <summary>
				/// One value is passed through unchanged as the single formatting value for this
				/// key.
				/// </summary>
				public static StringResourceItem UnitHasActiveChildren(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC013.UnitHasActiveChildren"), arg0);
				}

				public static StringResourceItem UnitNotInFinalStatus()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC013.UnitNotInFinalStatus"));
				}
			}
			/// <summary>
			/// Provides text for VBECS UC017 error messages.
			/// </summary>
			public sealed class UC017
			{
				/// <summary>
				/// The single method of this group takes no arguments and reads
				/// "UC017.InvoiceTextUpdateError".
				/// </summary>
				public static StringResourceItem InvoiceTextUpdateError()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC017.InvoiceTextUpdateError"));
				}
			}
			/// <summary>
			/// Provides text for VBECS UC018 error messages.
			/// </summary>
			public sealed partial class UC018
			{
				/// <summary>
				/// The only method in this group with arguments: two values are forwarded in order.
				/// Swapping them at a call site swaps their places in the message.
				/// </summary>
				public static StringResourceItem DuzMismatchDetected(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.DuzMismatchDetected"), arg0, arg1);
				}

				public static StringResourceItem NoActiveDivisionRolesConfigured()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.NoActiveDivisionRolesConfigured"));
				}

				/// <summary>
				/// Takes no arguments. It reads a separate key from NoActiveDivisionRolesConfigured
				/// even though both names share a similar form.
				/// </summary>
				public static StringResourceItem NoDivisionsConfigured()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.NoDivisionsConfigured"));
				}
			}

		} // SysErrMsg
	} // StrRes
}
