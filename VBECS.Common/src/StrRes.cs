/*
 * Provides typed accessors for message text. Each static method reads one fixed key from a
 * ResourceManager and passes the string, a message type and any caller arguments to
 * StrRes.GetStringResourceItem, then returns the StringResourceItem it builds. ConfMsg groups
 * confirmations and InfoMsg groups information messages, and inside each the messages are sorted
 * into nested classes by area, such as Common or a code like UC016. InfoMsg's static constructor
 * creates one ResourceManager for the InformationMessages resources, and every InfoMsg group reads
 * that shared field. The methods keep no state of their own and differ only in key, message type
 * and number of arguments, so callers need no set order of calls.
 */
using System.Resources;

namespace renrelio.vbecs.Common
{
    public sealed partial class StrRes
    {

        #region StrRes.ConfMsg - Confirmation messages

        public sealed partial class ConfMsg
        {
            /// <summary>
            /// Confirmation prompts under the UC115 key prefix. Both methods pass
            /// StringResourceType.Confirmation explicitly. They read the _resourceManager reachable
            /// from ConfMsg, which cannot be InfoMsg's field below because that field is private to
            /// InfoMsg.
            /// </summary>
            public sealed class UC115
            {

                /// <summary>
                /// Looks up UC115.RejectTest and wraps it as a confirmation item. It forwards no
                /// caller values, so whatever the item shows comes from that resource text alone.
                /// </summary>
                public static StringResourceItem RejectTest()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, _resourceManager.GetString("UC115.RejectTest"));
                }

                /// <summary>
                /// Same pattern as RejectTest but with key UC115.AcceptTest. The two keys are
                /// separate resource entries, so changing one text leaves the other as it was.
                /// </summary>
                public static StringResourceItem AcceptTest()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, _resourceManager.GetString("UC115.AcceptTest"));
                }
            }
        }
        #endregion
        #region StrRes.InfoMsg - Information messages
        public sealed partial class InfoMsg
        {
            /// <summary>
            /// Message type used by most InfoMsg methods. Some methods pass
            /// StringResourceType.Information directly instead. That is the same value now, but a
            /// change to this constant would not reach them.
            /// </summary>
            private const StringResourceType _classResType = StringResourceType.Information;
            /// <summary>
            /// The single ResourceManager for every InfoMsg group. It is assigned only in the
            /// static constructor, and readonly stops any later code from replacing it, so all
            /// nested classes read the same instance.
            /// </summary>
            private static readonly ResourceManager _resourceManager;

            /// <summary>
            /// A private constructor keeps InfoMsg from being instantiated from outside. Callers
            /// reach messages only through static members and nested classes.
            /// </summary>
            private InfoMsg()
            { }

            /// <summary>
            /// Runs once, before the first access to any static member of InfoMsg. A nested class
            /// reading _resourceManager counts as such an access, so the field is always set before
            /// a lookup. If CreateResourceManagerInstance throws here, the runtime raises
            /// TypeInitializationException, and every later use of InfoMsg fails the same way.
            /// </summary>
            static InfoMsg()
            {
                // Passes the base name InformationMessages. CreateResourceManagerInstance decides
                // how that becomes the full resource name and assembly lookup.
                _resourceManager = StrRes.CreateResourceManagerInstance("InformationMessages");
            }

            /// <summary>
            /// Messages shared across screens, mostly under the Common. key prefix. One method here
            /// reads a key with another prefix, and several pass the Information type literally
            /// rather than through _classResType.
            /// </summary>
            public sealed class Common
            {
                public static StringResourceItem CannotAddBloodProduct()
                {
                    // Every parameterless method in this file follows this path. GetString fetches
                    // the text of Common.CannotAddBloodProduct for the current UI culture, then
                    // GetStringResourceItem pairs it with _classResType. If no resource has this
                    // name, GetString returns null, and that null is what gets passed on.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.CannotAddBloodProduct"));
                }

                public static StringResourceItem DiscardUnits()
                {
                    // Same lookup path with key Common.DiscardUnits and no caller values.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.DiscardUnits"));
                }

                /// <summary>
                /// Sits in Common but reads key UC_01.InsertPatientFail. Renaming the method or its
                /// class does not change the key, so the resource entry must keep this exact name.
                /// arg0 is forwarded as the only extra argument.
                /// </summary>
                public static StringResourceItem InsertPatientFail(object arg0)
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC_01.InsertPatientFail"), arg0);
                }

                public static StringResourceItem DSSConnectionLost()
                {
                    // Reads Common.DSSConnectionLost with the shared type and no arguments.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.DSSConnectionLost"));
                }

                public static StringResourceItem Dynamic(object arg0)
                {
                    // Forwards the caller's arg0 after the text of key Common.Dynamic. The method
                    // adds nothing of its own, so the item depends entirely on that resource text
                    // and on how GetStringResourceItem uses arg0.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.Dynamic"), arg0);
                }

                public static StringResourceItem ExceptionDetailsWereCopiedToClipboard()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.ExceptionDetailsWereCopiedToClipboard"));
                }

                public static StringResourceItem ExpirationDateOutOfRange(object arg0, object arg1)
                {
                    // Forwards two values in the order arg0, then arg1. Swapping them at a call
                    // site swaps them in the result, because nothing here checks what they hold.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.ExpirationDateOutOfRange"), arg0, arg1);
                }

                public static StringResourceItem FunctionUnavailable(object arg0)
                {
                    // One caller value, arg0, goes through unchanged after the
                    // Common.FunctionUnavailable text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.FunctionUnavailable"), arg0);
                }

                public static StringResourceItem IncorrectBarcode()
                {
                    // Passes StringResourceType.Information literally. It equals _classResType, so
                    // the result matches its neighbours, but it would not follow a change to that
                    // constant.
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("Common.IncorrectBarcode"));
                }

                public static StringResourceItem InsufficientSecurityPrivileges(object arg0)
                {
                    // Forwards arg0 with the Common.InsufficientSecurityPrivileges text. No check
                    // is made on arg0 before the call.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.InsufficientSecurityPrivileges"), arg0);
                }

                public static StringResourceItem LockTimeout()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.LockTimeout"));
                }

                /// <summary>
                /// Uses the same literal type as IncorrectBarcode. If _classResType changed, this
                /// method, NoValidUnits, PatientDeceased, ValidUnits and
                /// VistALinkIsNotSearchedForPatient would stay on Information.
                /// </summary>
                public static StringResourceItem NoABORhResults()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("Common.NoABORhResults"));
                }

                public static StringResourceItem NoValidUnits()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("Common.NoValidUnits"));
                }

                public static StringResourceItem PatientDeceased()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("Common.PatientDeceased"));
                }

                /// <summary>
                /// First of the PatienteXM methods. Each reads the key named Common. plus its own
                /// method name and takes no arguments, so any detail a message needs must already
                /// be in its resource text.
                /// </summary>
                public static StringResourceItem PatienteXMDisabledABORhDiscrepancy()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledABORhDiscrepancy"));
                }

                public static StringResourceItem PatienteXMDisabledAntibodyHistory()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledAntibodyHistory"));
                }

                public static StringResourceItem PatienteXMDisabledAntigenNegative()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledAntigenNegative"));
                }

                public static StringResourceItem PatienteXMDisabledNeedTwoTypings()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledNeedTwoTypings"));
                }

                public static StringResourceItem PatienteXMDisabledNoSpecimen()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledNoSpecimen"));
                }

                public static StringResourceItem PatienteXMDisabledNoSpecimenTesting()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledNoSpecimenTesting"));
                }

                public static StringResourceItem PatienteXMDisabledPositiveAntibody()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledPositiveAntibody"));
                }

                public static StringResourceItem PatienteXMDisabledTypingDifficulty()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMDisabledTypingDifficulty"));
                }

                /// <summary>
                /// Closes the PatienteXM run and follows the same one-key, no-argument pattern as
                /// the disabled variants above it.
                /// </summary>
                public static StringResourceItem PatienteXMEnabled()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.PatienteXMEnabled"));
                }

                public static StringResourceItem QuarantineUnits()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.QuarantineUnits"));
                }

                public static StringResourceItem RemovefromQuarantineUnits()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.RemovefromQuarantineUnits"));
                }

                /// <summary>
                /// First of the UnitEXM methods. Like the PatienteXM set, each maps its own name
                /// after Common. to one key and forwards nothing else.
                /// </summary>
                public static StringResourceItem UnitEXMDisabled()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.UnitEXMDisabled"));
                }

                public static StringResourceItem UnitEXMDisabledABOConfirmNoMatch()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.UnitEXMDisabledABOConfirmNoMatch"));
                }

                public static StringResourceItem UnitEXMDisabledABOIncompatible()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.UnitEXMDisabledABOIncompatible"));
                }

                public static StringResourceItem UnitEXMDisabledNoABORhConfirm()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.UnitEXMDisabledNoABORhConfirm"));
                }

                public static StringResourceItem UnitEXMDisabledRhConfirmNoMatch()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.UnitEXMDisabledRhConfirmNoMatch"));
                }

                /// <summary>
                /// Same shape as UnitEXMDisabled, with key Common.UnitEXMEnabled and the shared
                /// type.
                /// </summary>
                public static StringResourceItem UnitEXMEnabled()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("Common.UnitEXMEnabled"));
                }

                public static StringResourceItem ValidUnits()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("Common.ValidUnits"));
                }

                /// <summary>
                /// Reads a Common. key with the literal Information type and no arguments, like
                /// ValidUnits just above.
                /// </summary>
                public static StringResourceItem VistALinkIsNotSearchedForPatient()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("Common.VistALinkIsNotSearchedForPatient"));
                }
            }

            /// <summary>
            /// Holds a single message that takes two caller values.
            /// </summary>
            public sealed class MUC01
            {
                public static StringResourceItem NoConfigFileFound(object arg0, object arg1)
                {
                    // Forwards arg0 and then arg1 after the MUC01.NoConfigFileFound text, keeping
                    // their order.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("MUC01.NoConfigFileFound"), arg0, arg1);
                }
            }

            /// <summary>
            /// Two parameterless messages under the MUC03 prefix, both using the shared type.
            /// </summary>
            public sealed class MUC03
            {
                public static StringResourceItem CannotActivateDivision()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("MUC03.CannotActivateDivision"));
                }

                public static StringResourceItem CannotInactivateDivision()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("MUC03.CannotInactivateDivision"));
                }
            }

            /// <summary>
            /// Messages under the UC003 prefix. Only IncorrectDivision takes a caller value.
            /// </summary>
            public sealed class UC003
            {
                public static StringResourceItem CautionTagPrinterNotAvailable()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC003.CautionTagPrinterNotAvailable"));
                }

                public static StringResourceItem EmergencyIssueMessage()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC003.EmergencyIssueMessage"));
                }

                public static StringResourceItem IncorrectDivision(object arg0)
                {
                    // Forwards arg0 as the only extra argument to GetStringResourceItem.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC003.IncorrectDivision"), arg0);
                }

                public static StringResourceItem NoDeselect()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC003.NoDeselect"));
                }

                public static StringResourceItem NoMatchingUnits()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC003.NoMatchingUnits"));
                }

                /// <summary>
                /// Has the same suffix as UC018.ReportPrinterNotAvailable but a different prefix.
                /// The two read separate resource entries, so their texts can differ.
                /// </summary>
                public static StringResourceItem ReportPrinterNotAvailable()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC003.ReportPrinterNotAvailable"));
                }
            }

            /// <summary>
            /// Two parameterless UC008 messages using the shared type.
            /// </summary>
            public sealed class UC008
            {
                public static StringResourceItem AProductSupplierMustBeActivated()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC008.AProductSupplierMustBeActivated"));
                }

                public static StringResourceItem ProductSupplierNotFound()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC008.ProductSupplierNotFound"));
                }
            }

            /// <summary>
            /// Messages under the UC011 prefix. Several take one to three caller values, which are
            /// forwarded in declaration order.
            /// </summary>
            public sealed class UC011
            {
                public static StringResourceItem DivisionCheck()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.DivisionCheck"));
                }

                public static StringResourceItem DuplicateItem(object arg0)
                {
                    // Forwards arg0 with the UC011.DuplicateItem text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.DuplicateItem"), arg0);
                }

                public static StringResourceItem InvoiceConfirmed()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.InvoiceConfirmed"));
                }

                public static StringResourceItem NoItems()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.NoItems"));
                }

                public static StringResourceItem RemoveUnitBeforeAdding(object arg0, object arg1, object arg2)
                {
                    // Forwards three values in the order arg0, arg1, arg2. This method and the two
                    // UC043 antibody methods are the only three-argument accessors in this file.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.RemoveUnitBeforeAdding"), arg0, arg1, arg2);
                }

                public static StringResourceItem UnitInUse(object arg0)
                {
                    // UnitInUse and UnitInUseCannotBeModified each take one value but read
                    // different keys. Callers pick the message by method, not by argument.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.UnitInUse"), arg0);
                }

                public static StringResourceItem UnitInUseCannotBeModified(object arg0)
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.UnitInUseCannotBeModified"), arg0);
                }

                public static StringResourceItem UnitInvalidForShipment(object arg0)
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.UnitInvalidForShipment"), arg0);
                }

                public static StringResourceItem UnitNotValidForShipmentFacility(object arg0, object arg1)
                {
                    // Forwards arg0 then arg1 with the UC011.UnitNotValidForShipmentFacility text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC011.UnitNotValidForShipmentFacility"), arg0, arg1);
                }
            }

            /// <summary>
            /// A single parameterless UC013 message.
            /// </summary>
            public sealed class UC013
            {
                public static StringResourceItem WarningMessage()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC013.WarningMessage"));
                }
            }

            public sealed class UC015
            {
                /// <summary>
                /// The method name uses an underscore, but the key uses a dot:
                /// UC015.BR1502.NoWorkloadDefined. Keys follow resource names, not method names.
                /// </summary>
                public static StringResourceItem BR1502_NoWorkloadDefined()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC015.BR1502.NoWorkloadDefined"));
                }
            }

            /// <summary>
            /// Messages under the UC016 prefix. Two of the keys here do not spell the class or
            /// method name the same way the code does.
            /// </summary>
            public sealed class UC016
            {
                public static StringResourceItem NoOrders()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.NoOrders"));
                }

                public static StringResourceItem SpecialInstructions()
                {
                    // The method name is plural, but the key read is UC016.SpecialInstruction,
                    // singular. The resource entry must match that spelling.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.SpecialInstruction"));
                }

                public static StringResourceItem ModifierPart1()
                {
                    // Reads key UC16.ModifierPart1, whose prefix is UC16 rather than the enclosing
                    // class's UC016. The lookup uses the string exactly as written.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC16.ModifierPart1"));
                }

                public static StringResourceItem OrderStatusChanged(object arg0)
                {
                    // The one UC016 accessor with a caller value. It forwards arg0 after the
                    // OrderStatusChanged text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.OrderStatusChanged"), arg0);
                }

                public static StringResourceItem OutdatedOrder()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.OutdatedOrder"));
                }

                public static StringResourceItem SpecimenAlreadyExists()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.SpecimenAlreadyExists"));
                }

                public static StringResourceItem SpecimenNeedsCorrection()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.SpecimenNeedsCorrection"));
                }

                public static StringResourceItem SpecimenNonMaintainable()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.SpecimenNonMaintainable"));
                }

                public static StringResourceItem SpecimenNotInVbecs()
                {
                    // Like the other specimen messages here, it reads one UC016 key with the
                    // shared type and no arguments.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.SpecimenNotInVbecs"));
                }

                public static StringResourceItem SpecimenUidInvalid()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.SpecimenUidInvalid"));
                }

                public static StringResourceItem WrongSpecimen()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC016.WrongSpecimen"));
                }
            }

            /// <summary>
            /// A single UC018 message whose text is separate from the UC003 entry with the same
            /// suffix.
            /// </summary>
            public sealed class UC018
            {
                public static StringResourceItem ReportPrinterNotAvailable()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC018.ReportPrinterNotAvailable"));
                }
            }
            /// <summary>
            /// Both UC020 methods pass StringResourceType.Information literally instead of
            /// _classResType.
            /// </summary>
            public sealed class UC020
            {
                public static StringResourceItem NoMatchingEntries()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC020.NoMatchingEntries"));
                }

                public static StringResourceItem ReagentTypeStockLevelLow(object arg0)
                {
                    // Forwards arg0 with the literal Information type, so this method keeps that
                    // type whatever _classResType holds.
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC020.ReagentTypeStockLevelLow"), arg0);
                }
            }

            /// <summary>
            /// Messages under the UC021 prefix, using the shared type. Two of them take caller
            /// values.
            /// </summary>
            public sealed class UC021
            {
                public static StringResourceItem ContactPhysician()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC021.ContactPhysician"));
                }

                public static StringResourceItem PreAndPostSpecimen()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC021.PreAndPostSpecimen"));
                }

                public static StringResourceItem SpecimenPatientMismatch(object arg0)
                {
                    // Forwards a single arg0 with the UC021.SpecimenPatientMismatch text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC021.SpecimenPatientMismatch"), arg0);
                }

                public static StringResourceItem UnitNotTransfused(object arg0, object arg1)
                {
                    // Forwards arg0 then arg1. Their order at the call site is the order
                    // GetStringResourceItem receives.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC021.UnitNotTransfused"), arg0, arg1);
                }

                public static StringResourceItem UnitPatientMismatch()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC021.UnitPatientMismatch"));
                }
            }

            /// <summary>
            /// A single UC022 message that takes one value and uses the literal Information type.
            /// </summary>
            public sealed class UC022
            {
                public static StringResourceItem NoManufacturerAddresses(object arg0)
                {
                    // Forwards arg0 after the UC022.NoManufacturerAddresses text.
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC022.NoManufacturerAddresses"), arg0);
                }
            }

            /// <summary>
            /// A single parameterless UC024 message that uses the literal Information type.
            /// </summary>
            public sealed class UC024
            {
                public static StringResourceItem EditPoolCommentRequired()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC024.EditPoolCommentRequired"));
                }
            }

            /// <summary>
            /// Two parameterless UC025 messages, both passing StringResourceType.Information
            /// directly.
            /// </summary>
            public sealed class UC025
            {
                public static StringResourceItem RanOutOfAlphabet()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC025.RanOutOfAlphabet"));
                }

                public static StringResourceItem SplitNotAllowed()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC025.SplitNotAllowed"));
                }
            }

            /// <summary>
            /// Messages under the UC026 prefix, using the shared type. Only ProductNotActive takes
            /// a value.
            /// </summary>
            public sealed class UC026
            {
                public static StringResourceItem LabelVerificationComplete()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC026.LabelVerificationComplete"));
                }

                public static StringResourceItem ProductNotActive(object arg0)
                {
                    // Forwards arg0 as the only extra argument.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC026.ProductNotActive"), arg0);
                }

                public static StringResourceItem SelectAnotherUnit()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC026.SelectAnotherUnit"));
                }

                public static StringResourceItem SelectDifferentSupply()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC026.SelectDifferentSupply"));
                }

                public static StringResourceItem VolumeToLow()
                {
                    // The key is UC026.VolumeToLow, spelled as in the method name. Both must stay
                    // in step with the resource entry.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC026.VolumeToLow"));
                }
            }

            /// <summary>
            /// Two UC027 messages, taking two values and one value.
            /// </summary>
            public sealed class UC027
            {
                public static StringResourceItem InvalidDateNoOverride(object arg0, object arg1)
                {
                    // Forwards arg0 then arg1 with the UC027.InvalidDateNoOverride text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC027.InvalidDateNoOverride"), arg0, arg1);
                }

                public static StringResourceItem UnitInFinalStatusCannotBeSelected(object arg0)
                {
                    // Forwards arg0 with the UC027.UnitInFinalStatusCannotBeSelected text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC027.UnitInFinalStatusCannotBeSelected"), arg0);
                }
            }

            /// <summary>
            /// A single parameterless UC029 message.
            /// </summary>
            public sealed class UC029
            {
                public static StringResourceItem InvalidInactivationDate()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC029.InvalidInactivationDate"));
                }
            }

            /// <summary>
            /// Messages under the UC035 prefix, using the shared type. Only
            /// SpecimenExpirationDateOutOfRange takes a caller value.
            /// </summary>
            public sealed class UC035
            {
                public static StringResourceItem NonFutureSpecimenCollectionDate()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.NonFutureSpecimenCollectionDate"));
                }

                public static StringResourceItem NonFutureSpecimenReceivedDate()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.NonFutureSpecimenReceivedDate"));
                }

                public static StringResourceItem SpecimenCollectionAfterReceived()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.SpecimenCollectionAfterReceived"));
                }

                public static StringResourceItem SpecimenExpirationAfterCollection()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.SpecimenExpirationAfterCollection"));
                }

                public static StringResourceItem SpecimenExpirationAfterReceived()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.SpecimenExpirationAfterReceived"));
                }

                public static StringResourceItem SpecimenExpirationDateOutOfRange(object arg0)
                {
                    // Forwards arg0 as the single extra argument. The other UC035 methods pass
                    // none.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.SpecimenExpirationDateOutOfRange"), arg0);
                }

                public static StringResourceItem SpecimenExpirationExtend()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.SpecimenExpirationExtend"));
                }

                public static StringResourceItem UnacceptableSpecimenNotAllowed()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.UnacceptableSpecimenNotAllowed"));
                }

                public static StringResourceItem UnexpiredOrUnacceptableSpecimen()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC035.UnexpiredOrUnacceptableSpecimen"));
                }
            }

            /// <summary>
            /// Two parameterless UC041 messages, both passing the Information type literally.
            /// </summary>
            public sealed class UC041
            {
                public static StringResourceItem AntigenTypingQuarantine()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC041.AntigenTypingQuarantine"));
                }

                public static StringResourceItem WeakDQuarantine()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Information, _resourceManager.GetString("UC041.WeakDQuarantine"));
                }
            }

            public sealed partial class UC043
            {
                /// <summary>
                /// Messages under the UC043 prefix. The antibody methods forward three values, the
                /// antigen methods two and the printing-interrupted methods one, always in
                /// declaration order.
                /// </summary>
                public static StringResourceItem AntibodyProblemCautionTag(object arg0, object arg1, object arg2)
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.AntibodyProblemCautionTag"), arg0, arg1, arg2);
                }

                public static StringResourceItem AntibodyProblemNoOverride(object arg0, object arg1, object arg2)
                {
                    // Same three arguments as AntibodyProblemCautionTag but a different key, so
                    // the choice between the two messages is made by which method is called.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.AntibodyProblemNoOverride"), arg0, arg1, arg2);
                }

                public static StringResourceItem AntigenProblemCautionTag(object arg0, object arg1)
                {
                    // Forwards arg0 then arg1 with the UC043.AntigenProblemCautionTag text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.AntigenProblemCautionTag"), arg0, arg1);
                }

                public static StringResourceItem AntigenProblemNoOverride(object arg0, object arg1)
                {
                    // Takes the same two values as AntigenProblemCautionTag but reads the
                    // NoOverride key.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.AntigenProblemNoOverride"), arg0, arg1);
                }

                public static StringResourceItem BTRFGeneralPrintingProblem()
                {
                    // BTRFGeneralPrintingProblem and BTRFNoDefaultPrinter take no arguments and
                    // differ only in key.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.BTRFGeneralPrintingProblem"));
                }

                public static StringResourceItem BTRFNoDefaultPrinter()
                {
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.BTRFNoDefaultPrinter"));
                }

                public static StringResourceItem BTRFPrintingInterrupted(object arg0)
                {
                    // Forwards one value, arg0, with the BTRFPrintingInterrupted text.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.BTRFPrintingInterrupted"), arg0);
                }

                public static StringResourceItem CTPrintingInterrupted(object arg0)
                {
                    // Same one-argument shape as BTRFPrintingInterrupted but reads the CT key.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.CTPrintingInterrupted"), arg0);
                }

                public static StringResourceItem EmergencyIssue()
                {
                    // Reads UC043.EmergencyIssue. This is separate from
                    // UC003.EmergencyIssueMessage, so the two texts can differ.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.EmergencyIssue"));
                }

                public static StringResourceItem EmergencyIssueInvalid()
                {
                    // The last accessor. It reads UC043.EmergencyIssueInvalid with the shared type
                    // and no arguments.
                    return StrRes.GetStringResourceItem(_classResType, _resourceManager.GetString("UC043.EmergencyIssueInvalid"));
                }
            }
        }
        #endregion
    }
}
