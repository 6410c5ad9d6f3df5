/*
 * Gives each resource set one ResourceManager and a static method for every string in it. The
 * manager sits in a private static field of the outer class and is built by
 * StrRes.CreateResourceManagerInstance from the set's base name. Each method asks that manager for
 * a key made of its nested class's name, a dot and its own name. It hands the text, a
 * StringResourceType tag and any detail arguments to GetStringResourceItem and returns what that
 * gives. Nested classes read the outer class's private field, so every SysErrMsg method, in
 * whichever partial declaration, looks up SystemErrorMessages. The other sets' methods each read
 * their own file, and every call asks the manager again.
 */
using System.Resources;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The resource sets of the system error messages, tooltips and help topics, each read the
	/// way ConfMsg and InfoMsg read theirs, and the system error messages that the data layer
	/// builds.
	/// </summary>
	public sealed partial class StrRes
	{
		public sealed partial class SysErrMsg
		{
			/// <summary>
			/// Shared by every partial declaration of SysErrMsg and by all of its nested classes.
			/// It is assigned only in the static constructor, so all of them see the same manager
			/// once the type is initialized.
			/// </summary>
			private static readonly ResourceManager _resourceManager;

			/// <summary>
			/// A private constructor keeps SysErrMsg from being instantiated, and the other set
			/// classes here follow the same pattern; callers reach the strings only through static
			/// methods.
			/// </summary>
			private SysErrMsg()
			{ }

			/// <summary>
			/// An explicit static constructor runs before any static member of SysErrMsg is first
			/// reached. A nested method reading _resourceManager therefore always finds it set,
			/// whichever partial declaration the method lives in.
			/// </summary>
			static SysErrMsg()
			{
				_resourceManager = StrRes.CreateResourceManagerInstance("SystemErrorMessages");
			}

			public sealed partial class Common
			{
				/// <summary>
				/// The data named in the one detail was changed by another user and is not saved.
				/// </summary>
				public static StringResourceItem DataNotSaved(object arg0)
				{
					// For example, DataNotSaved(x) asks SystemErrorMessages for
					// "Common.DataNotSaved" and passes x on as the one detail. The key is a
					// literal, so renaming the method leaves the lookup alone, while a key that
					// differs from the resource name finds no string.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.DataNotSaved"), arg0);
				}

				/// <summary>
				/// Details: the failing operation, the database's message and its exception.
				/// </summary>
				public static StringResourceItem DataSaveError(object arg0, object arg1, object arg2)
				{
					// The three details go on in the order received: operation, database message,
					// exception. Callers must keep that order, since the method does not check
					// what each argument is.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.DataSaveError"), arg0, arg1, arg2);
				}

				/// <summary>
				/// Details: the failing operation, the database's message and its exception.
				/// </summary>
				public static StringResourceItem DataRetrieveError(object arg0, object arg1, object arg2)
				{
					// This has the same shape as DataSaveError but its own key, so a failed read
					// and a failed save can carry different texts.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.DataRetrieveError"), arg0, arg1, arg2);
				}

				/// <summary>
				/// Details: the business object's type and the method that loaded the row.
				/// </summary>
				public static StringResourceItem InvalidDataLoadedFromDataRowIntoBusinessObject(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.InvalidDataLoadedFromDataRowIntoBusinessObject"), arg0, arg1);
				}

				/// <summary>
				/// Detail: the business object's type.
				/// </summary>
				public static StringResourceItem NewBusinessObjectCannotBeRestoredFromDb(object arg0)
				{
					// The one detail passed on is the business object's type.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.NewBusinessObjectCannotBeRestoredFromDb"), arg0);
				}

				/// <summary>
				/// Detail: where the user guide was looked for.
				/// </summary>
				public static StringResourceItem NoRecordsFoundException(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.NoRecordsFoundException"), arg0);
				}

				/// <summary>
				/// This takes no detail, so GetStringResourceItem gets the text with no arguments
				/// at all.
				/// </summary>
				public static StringResourceItem DataWasNotSavedBecauseOfRowversionViolation()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.DataWasNotSavedBecauseOfRowversionViolation"));
				}

				/// <summary>
				/// Detail: the argument whose value is not valid.
				/// </summary>
				public static StringResourceItem InvalidArgument(object arg0)
				{
					// Utility throws an ArgumentException with this item's ResString when a string
					// or character is not a known code. It names, for example, "record status
					// code", "reactivity phase code" or "label type code".
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.InvalidArgument"), arg0);
				}

				/// <summary>
				/// Detail: the value whose format is not valid.
				/// </summary>
				public static StringResourceItem InvalidFormat(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.InvalidFormat"), arg0);
				}

				/// <summary>
				/// Detail: what is missing (columns or parameters).
				/// </summary>
				public static StringResourceItem InsufficientColumns(object arg0)
				{
					// Utility.RequireColumns reports through this item the first missing column,
					// in the order the names were given, and stops there.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.InsufficientColumns"), arg0);
				}

				/// <summary>
				/// Details: the stored procedure and the number of rows it returned.
				/// </summary>
				public static StringResourceItem InsufficientNumberOfDataRowsFoundWhileExpectingSingleRow(object arg0, object arg1)
				{
					// The two details are passed through in order: the procedure, then its row
					// count.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Common.InsufficientNumberOfDataRowsFoundWhileExpectingSingleRow"), arg0, arg1);
				}
			}
		}

		public sealed partial class SysErrMsg
		{
			/// <summary>
			/// The system error messages of the VistA lookups (VBECS.VAL).
			/// </summary>
			public sealed class VAL
			{
				/// <summary>
				/// Detail: the number of tables the VistA reply gave.
				/// </summary>
				public static StringResourceItem DTUInvalidNumberOfDataTablesFoundAfterXmlConversion(object arg0)
				{
					// VAL is nested in SysErrMsg, so it shares the SystemErrorMessages manager
					// with Common; the "VAL." key prefix keeps its strings apart from those of the
					// other classes.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("VAL.DTUInvalidNumberOfDataTablesFoundAfterXmlConversion"), arg0);
				}

				/// <summary>
				/// Detail: the name of the table the VistA reply lacks.
				/// </summary>
				public static StringResourceItem DTUNamedDataTableNotFoundAfterXmlConversion(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("VAL.DTUNamedDataTableNotFoundAfterXmlConversion"), arg0);
				}
			}
		}

		public sealed partial class SysErrMsg
		{
			/// <summary>
			/// The logon messages of UC018 that the business layer raises.
			/// </summary>
			public sealed partial class UC018
			{
				public static StringResourceItem UserNotFound()
				{
					// UC018 is partial, yet all of its methods read the one SysErrMsg manager.
					// Those without a parameter build the item from the text alone, and the others
					// pass their single detail through.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.UserNotFound"));
				}

				public static StringResourceItem UserRecordInactivated()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.UserRecordInactivated"));
				}

				public static StringResourceItem UserIsNotAuthorizedToAccessDivisionOrItDoesNotExist(object arg0)
				{
					// The detail is handed on unchanged to GetStringResourceItem.
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.UserIsNotAuthorizedToAccessDivisionOrItDoesNotExist"), arg0);
				}

				public static StringResourceItem UserDivisionRoleInactivated(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.UserDivisionRoleInactivated"), arg0);
				}

				public static StringResourceItem VbecsWindowsGroupDoesNotExist(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.VbecsWindowsGroupDoesNotExist"), arg0);
				}

				public static StringResourceItem UserIsNotAMemberVbecsGroup(object arg0)
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC018.UserIsNotAMemberVbecsGroup"), arg0);
				}
			}
		}

		public sealed partial class SysErrMsg
		{
			/// <summary>
			/// The messages of a lost or slow database.
			/// </summary>
			public sealed class Database
			{
				/// <summary>
				/// Utility.FormErrorMessageBasedOnDbConnectivityErrorObject returns this item for
				/// any error object that is not an ExceptionManagement.SqlTimeoutException.
				/// </summary>
				public static StringResourceItem DbConnectivityFailureGeneral()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Database.DbConnectivityFailureGeneral"));
				}

				/// <summary>
				/// Utility picks this item only when the error object is itself an
				/// ExceptionManagement.SqlTimeoutException. It does not look at inner exceptions,
				/// unlike IsDbConnectivityError.
				/// </summary>
				public static StringResourceItem DbQueryTimeout()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("Database.DbQueryTimeout"));
				}
			}

			/// <summary>
			/// The messages of an interrupted VistALink call.
			/// </summary>
			public sealed class VistALink
			{
				/// <summary>
				/// The method name and its key are used as they stand; the key must match the
				/// resource name letter for letter.
				/// </summary>
				public static StringResourceItem Interupted()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("VistALink.Interupted"));
				}
			}
		}

		/// <summary>
		/// The titles of the message boxes.
		/// </summary>
		public sealed class MessageTitles
		{
			/// <summary>
			/// Here a field initializer is used instead of a static constructor. The runtime may
			/// then build the manager at any time before the field is first read, which is all the
			/// methods below need.
			/// </summary>
			private static readonly ResourceManager _resourceManager = StrRes.CreateResourceManagerInstance("MessageTitles");

			private MessageTitles()
			{ }

			public sealed class GuiMessageTitle
			{
				public static StringResourceItem SystemError()
				{
					// These items carry the Title kind, unlike the message sets, so whoever reads
					// the item can tell a caption from a message body.
					return GetStringResourceItem(StringResourceType.Title, _resourceManager.GetString("GuiMessageTitle.SystemError"));
				}

				public static StringResourceItem Validation()
				{
					return GetStringResourceItem(StringResourceType.Title, _resourceManager.GetString("GuiMessageTitle.Validation"));
				}

				public static StringResourceItem Information()
				{
					return GetStringResourceItem(StringResourceType.Title, _resourceManager.GetString("GuiMessageTitle.Information"));
				}

				public static StringResourceItem Confirmation()
				{
					return GetStringResourceItem(StringResourceType.Title, _resourceManager.GetString("GuiMessageTitle.Confirmation"));
				}

				public static StringResourceItem Other()
				{
					return GetStringResourceItem(StringResourceType.Title, _resourceManager.GetString("GuiMessageTitle.Other"));
				}
			}
		}

		/// <summary>
		/// Texts that are neither messages nor tooltips, such as names shown in lists.
		/// </summary>
		public sealed class OtherMsg
		{
			/// <summary>
			/// This manager reads the OtherMessages set, which is separate from the system error
			/// messages.
			/// </summary>
			private static readonly ResourceManager _resourceManager = StrRes.CreateResourceManagerInstance("OtherMessages");

			private OtherMsg()
			{ }

			public sealed class Common
			{
				/// <summary>
				/// This Common is a different class from SysErrMsg.Common and Tooltips.Common. Each
				/// one reads its own outer manager, so the same "Common." prefix names keys in
				/// different resource files.
				/// </summary>
				public static StringResourceItem DivisionServiceTypeFull()
				{
					// The item is tagged Other because it is a display name for a list, not a
					// message.
					return GetStringResourceItem(StringResourceType.Other, _resourceManager.GetString("Common.DivisionServiceTypeFull"));
				}

				public static StringResourceItem DivisionServiceTypeTransfusionOnly()
				{
					return GetStringResourceItem(StringResourceType.Other, _resourceManager.GetString("Common.DivisionServiceTypeTransfusionOnly"));
				}
			}
		}

		public sealed partial class SysErrMsg
		{
			/// <summary>
			/// UC025 is declared in another partial part of SysErrMsg. It still reads the
			/// SystemErrorMessages manager set by that type's static constructor.
			/// </summary>
			public sealed class UC025
			{
				public static StringResourceItem BR21PoolCannotBeSplit()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC025.BR21PoolCannotBeSplit"));
				}

				public static StringResourceItem BR21UnitAlreadySplit()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC025.BR21UnitAlreadySplit"));
				}

				public static StringResourceItem NotEnoughSlotsForSplitTargets()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC025.NotEnoughSlotsForSplitTargets"));
				}

				public static StringResourceItem NotEnoughVolumeToSplit()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC025.NotEnoughVolumeToSplit"));
				}
			}

			public sealed class UC052
			{
				/// <summary>
				/// None of these use-case items take a detail; each key stands alone.
				/// </summary>
				public static StringResourceItem InconclusiveABORhTyping()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC052.InconclusiveABORhTyping"));
				}
			}

			public sealed class UC054
			{
				public static StringResourceItem InvalidEntry()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC054.InvalidEntry"));
				}
			}

			public sealed class UC056
			{
				public static StringResourceItem ABOAndRhMustBeEntered()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC056.ABOAndRhMustBeEntered"));
				}

				public static StringResourceItem EmergencyUnitsIssued()
				{
					return GetStringResourceItem(StringResourceType.SystemError, _resourceManager.GetString("UC056.EmergencyUnitsIssued"));
				}
			}
		}

		/// <summary>
		/// The messages that tell a user what he entered is not accepted.
		/// </summary>
		public sealed class ValidMsg
		{
			/// <summary>
			/// ValidationMessages is set up with a field initializer, like MessageTitles and
			/// OtherMsg.
			/// </summary>
			private static readonly ResourceManager _resourceManager = StrRes.CreateResourceManagerInstance("ValidationMessages");

			private ValidMsg()
			{ }

			public sealed class Common
			{
				public static StringResourceItem DataGridAboRh()
				{
					// Items here are tagged Validation, telling them apart from the SystemError
					// items, which may share the same key names.
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("Common.DataGridAboRh"));
				}

				public static StringResourceItem DataGridInvalidKeyLngMsg()
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("Common.DataGridInvalidKeyLngMsg"));
				}

				public static StringResourceItem InvalidKeyPressed()
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("Common.InvalidKeyPressed"));
				}
			}

			public sealed class UC041
			{
				public static StringResourceItem AntigenTypingWeakD()
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC041.AntigenTypingWeakD"));
				}

				public static StringResourceItem AntiseraExpire()
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC041.AntiseraExpire"));
				}
			}

			public sealed class UC026
			{
				public static StringResourceItem BR33InvalidUnitStatus(object arg0, object arg1, object arg2)
				{
					// The three details pass through in the order received, and callers must
					// supply them in the order the text expects.
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR33InvalidUnitStatus"), arg0, arg1, arg2);
				}

				public static StringResourceItem BR36InvalidUnit(object arg0, object arg1, object arg2)
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR36InvalidUnit"), arg0, arg1, arg2);
				}

				public static StringResourceItem BR3ExpiredUnit(object arg0, object arg1)
				{
					// BR3 and BR4 read separate keys, as do BR5 and BR6. Each rule can therefore
					// have its own text even though both take the same two details.
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR3ExpiredUnit"), arg0, arg1);
				}

				public static StringResourceItem BR42Biohazard(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR42Biohazard"), arg0, arg1);
				}

				public static StringResourceItem BR4ExpiredUnit(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR4ExpiredUnit"), arg0, arg1);
				}

				public static StringResourceItem BR5QuarantineUnit(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR5QuarantineUnit"), arg0, arg1);
				}

				public static StringResourceItem BR6QuarantineUnit(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR6QuarantineUnit"), arg0, arg1);
				}

				public static StringResourceItem BR7ABORh(object arg0, object arg1)
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR7ABORh"), arg0, arg1);
				}

				/// <summary>
				/// BR8ModificationDate takes no detail, unlike the other UC026 rules.
				/// </summary>
				public static StringResourceItem BR8ModificationDate()
				{
					return GetStringResourceItem(StringResourceType.Validation, _resourceManager.GetString("UC026.BR8ModificationDate"));
				}
			}
		}

		public sealed partial class Tooltips
		{
			/// <summary>
			/// Tooltips is partial and, like SysErrMsg, uses an explicit static constructor. Its
			/// manager is therefore set before any member from any part reads it.
			/// </summary>
			private static readonly ResourceManager _resourceManager;

			private Tooltips()
			{ }

			static Tooltips()
			{
				_resourceManager = StrRes.CreateResourceManagerInstance("Tooltips");
			}

			public sealed class MUC03
			{
				/// <summary>
				/// Items in this class are tagged Tooltip, which has the same value as ToolTip in
				/// StringResourceType.
				/// </summary>
				public static StringResourceItem ClickToCancelVistaUserSelection()
				{
					return GetStringResourceItem(StringResourceType.Tooltip, _resourceManager.GetString("MUC03.ClickToCancelVistaUserSelection"));
				}
			}

			public sealed class Common
			{
				public static StringResourceItem ClearResults()
				{
					return GetStringResourceItem(StringResourceType.Tooltip, _resourceManager.GetString("Common.ClearResults"));
				}

				public static StringResourceItem InterpretationNotMatch()
				{
					return GetStringResourceItem(StringResourceType.Tooltip, _resourceManager.GetString("Common.InterpretationNotMatch"));
				}
			}

			public sealed class UC041
			{
				public static StringResourceItem ExpiredAntiserum(object arg0)
				{
					// The one argument is passed through with the tooltip text.
					return GetStringResourceItem(StringResourceType.Tooltip, _resourceManager.GetString("UC041.ExpiredAntiserum"), arg0);
				}
			}

			public sealed class UC098
			{
				public static StringResourceItem HistoricalMismatch()
				{
					return GetStringResourceItem(StringResourceType.Tooltip, _resourceManager.GetString("UC098.HistoricalMismatch"));
				}

				public static StringResourceItem ISOnlyResults()
				{
					return GetStringResourceItem(StringResourceType.Tooltip, _resourceManager.GetString("UC098.ISOnlyResults"));
				}
			}
		}

		public sealed partial class HelpFiles
		{
			private static readonly ResourceManager _resourceManager;

			private HelpFiles()
			{ }

			static HelpFiles()
			{
				// Help topics come from the HelpFileMappings set and are tagged HelpFileMappings.
				_resourceManager = StrRes.CreateResourceManagerInstance("HelpFileMappings");
			}

			public sealed class UC009
			{
				public static StringResourceItem DlgMaintainDivision()
				{
					// UC009, UC010 and UC055 each have a DlgMaintainDivision. The class prefix in
					// the key tells them apart, so the same dialog can map to a different help
					// entry for each use case.
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC009.DlgMaintainDivision"));
				}
			}

			public sealed class UC010
			{
				public static StringResourceItem DlgMaintainDivision()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC010.DlgMaintainDivision"));
				}
			}

			public sealed class UC021
			{
				public static StringResourceItem FrmTransfusionReactionWorkup()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC021.FrmTransfusionReactionWorkup"));
				}
			}

			public sealed class UC025
			{
				public static StringResourceItem DlgSelectEquipment()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC025.DlgSelectEquipment"));
				}

				public static StringResourceItem DlgSelectMultipleUnits()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC025.DlgSelectMultipleUnits"));
				}

				public static StringResourceItem DlgSelectSingleUnit()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC025.DlgSelectSingleUnit"));
				}

				public static StringResourceItem DlgSelectSupply()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC025.DlgSelectSupply"));
				}

				public static StringResourceItem DlgVerifyModifiedUnit()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC025.DlgVerifyModifiedUnit"));
				}
			}

			public sealed class UC026
			{
				/// <summary>
				/// These mirror UC025's five methods under the "UC026." prefix, so the same dialogs
				/// used for that use case read their own help entries.
				/// </summary>
				public static StringResourceItem DlgSelectEquipment()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC026.DlgSelectEquipment"));
				}

				public static StringResourceItem DlgSelectMultipleUnits()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC026.DlgSelectMultipleUnits"));
				}

				public static StringResourceItem DlgSelectSingleUnit()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC026.DlgSelectSingleUnit"));
				}

				public static StringResourceItem DlgSelectSupply()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC026.DlgSelectSupply"));
				}

				public static StringResourceItem DlgVerifyModifiedUnit()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC026.DlgVerifyModifiedUnit"));
				}
			}

			public sealed class UC055
			{
				public static StringResourceItem DlgMaintainDivision()
				{
					return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC055.DlgMaintainDivision"));
				}
			}
		}
	}
}
