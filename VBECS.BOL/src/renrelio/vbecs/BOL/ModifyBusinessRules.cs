/*
 * Checks a source blood unit against single modification rules, each method returning one
 * response: ContinueResponse when the rule passes, AbortResponse to stop, WarningResponse to
 * inform, or OverrideResponse for users with the CPRS role. An override response carries the
 * caller's action together with the exception type, unit and rule id, so the exception can be
 * recorded later; these methods never run the action themselves. The class has no fields, so the
 * rules can run in any order on a fresh instance. ModifyController adds the volume rule to the
 * base results only after checking that none of them is an abort. The two static helpers build the
 * status and invalid-unit messages, so other code can show the same text without running a rule.
 */
using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;
using System;

namespace renrelio.vbecs.BOL
{
    public class ModifyBusinessRules
    {
        public ModifyBusinessRules() { }

        /// <summary>
        /// The answer depends only on the pending transfer flag; the settings and the user play no
        /// part here.
        /// </summary>
        internal IModifyRuleResponse BR11_04_UnitCannotBeOnPendingOutgoingInvoice(BloodUnit sourceUnit)
        {
            if (sourceUnit.PendingTransferIndicator)
            {
                // Pending transfer is an unconditional abort with no override path.
                return new AbortResponse(InfoMsg.Common.Dynamic(String.Format("Unit {0}, {1} is pending transfer and cannot be selected.", sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText)));
            }

            return new ContinueResponse();
        }

        /// <summary>
        /// The override action is handed to the OverrideResponse unchanged, and the CPRS check
        /// decides between the BR4 override and the BR3 abort.
        /// </summary>
        internal IModifyRuleResponse BR26_03nBR26_09ModifyingAnExpiredUnit(BloodUnit sourceUnit, ModificationSettings settings, VbecsUser loggedUser, Action<IModifyRuleResponse> overrideAction)
        {
            DateTime expirationDate = sourceUnit.BloodUnitMedia.UnitExpirationDate;

            // Rejuvenating red-cell units extends the deadline to the end of the third day after
            // expiry. Example: expiry 10 May 08:00 becomes 13 May 23:59:59.
            if (settings.Modification.IsRejuvenate && sourceUnit.ContainsRedBloodCells)
            {
                // Date drops the time of day first, so the extended deadline does not depend on
                // the original expiry hour.
                expirationDate = expirationDate.Date.AddDays(3).AddHours(23).AddMinutes(59).AddSeconds(59);
            }

            // The comparison is strict, so a modification time exactly equal to the deadline,
            // extended or not, continues.
            if (settings.ModificationDateTime > expirationDate)
            {
                // Users with the CPRS role may override and an exception is recorded; all others
                // are stopped.
                if (loggedUser.IsAuthorized(UserRoleType.CPRS))
                {
                    return new OverrideResponse(overrideAction, ValidMsg.UC026.BR4ExpiredUnit(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText), ExceptionType.ExpiredUnit, sourceUnit, ModifyBusinessRule.BR4);
                }
                else
                {
                    return new AbortResponse(ValidMsg.UC026.BR3ExpiredUnit(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText));
                }
            }

            return new ContinueResponse();
        }

        /// <summary>
        /// Quarantine follows the same shape as the expiry rule. CPRS users get the release action
        /// with a ModifyQuarantine exception under BR6, and other users abort with the BR5 message.
        /// </summary>
        internal IModifyRuleResponse BR26_05andBR26_06ModifyAQarrantinedUnit(BloodUnit sourceUnit, VbecsUser loggedUser, Action<IModifyRuleResponse> releaseSourceUnitAction)
        {
            if (sourceUnit.BloodUnitStatus.QuarantineIndicator)
            {
                if (loggedUser.IsAuthorized(UserRoleType.CPRS))
                {
                    return new OverrideResponse(releaseSourceUnitAction, ValidMsg.UC026.BR6QuarantineUnit(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText), ExceptionType.ModifyQuarantine, sourceUnit, ModifyBusinessRule.BR6);
                }
                else
                {
                    return new AbortResponse(ValidMsg.UC026.BR5QuarantineUnit(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText));
                }
            }
            return new ContinueResponse();
        }

        internal IModifyRuleResponse BR26_07ModifyUnitNeedingConfirmation(BloodUnit sourceUnit)
        {
            // This rule can only warn, never abort. Both conditions must hold, so a product
            // needing confirmation in any other status continues.
            if (sourceUnit.ProductType.AboRhConfirmationRequired && sourceUnit.BloodUnitStatus.UnitStatusCode == UnitStatusCode.AwaitingConfirmationstatusValid)
            {
                return new WarningResponse(ValidMsg.UC026.BR7ABORh(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText));
            }
            return new ContinueResponse();
        }

        internal IModifyRuleResponse BR26_08UnitInDateMustBeLessThanModificationDate(BloodUnit sourceUnit, ModificationSettings settings)
        {
            // A unit cannot be modified before it arrived; a shipment date later than the
            // modification time aborts.
            if (sourceUnit.IncomingShipment.ShipmentDate > settings.ModificationDateTime)
            {
                // An equal shipment date and modification time passes, because the comparison is
                // strict.
                return new AbortResponse(ValidMsg.UC026.BR8ModificationDate());
            }

            return new ContinueResponse();
        }

        internal IModifyRuleResponse BR26_33UnitCannotBeInFinalStatus(BloodUnit sourceUnit)
        {
            // Only these four statuses allow modification; any other status is treated as final.
            if (sourceUnit.BloodUnitStatus.UnitStatusCode != UnitStatusCode.InventoryValid &&
                sourceUnit.BloodUnitStatus.UnitStatusCode != UnitStatusCode.LabelVerificationFailed &&
                sourceUnit.BloodUnitStatus.UnitStatusCode != UnitStatusCode.AssignedValid &&
                sourceUnit.BloodUnitStatus.UnitStatusCode != UnitStatusCode.AwaitingConfirmationstatusValid)
            {
                return new AbortResponse(GetBR26_33ErrorText(sourceUnit));
            }

            return new ContinueResponse();
        }

        /// <summary>
        /// Public and static so callers can show the same status message outside the rule; the
        /// message includes the unit's current status text.
        /// </summary>
        public static StringResourceItem GetBR26_33ErrorText(BloodUnit sourceUnit)
        {
            return ValidMsg.UC026.BR33InvalidUnitStatus(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText, sourceUnit.BloodUnitStatus.UnitStatusText);
        }

        public static StringResourceItem GetBR26_36ErrorText(BloodUnit sourceUnit, ModificationSettings settings)
        {
            // The modification name is lowercased so it reads naturally inside the sentence.
            return ValidMsg.UC026.BR36InvalidUnit(settings.Modification.ProductModificationText.ToLower(), sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText);
        }

        internal IModifyRuleResponse BR26_41VolumeReduceMinimum(BloodUnit sourceUnit, ModificationSettings settings)
        {
            // The limit is inclusive: a unit whose volume equals the minimum discard volume is
            // rejected too.
            if (settings.Modification.IsVolumeReduce && sourceUnit.OriginalVolume <= BaseModifyController.MinimumDiscardPlasmaVolume)
            {
                return new AbortResponse(InfoMsg.UC026.VolumeToLow());
            }
            return new ContinueResponse();
        }

        internal IModifyRuleResponse BR26_42BiohazardousUnit(BloodUnit sourceUnit, VbecsUser loggedUser, Action<IModifyRuleResponse> overrideAction)
        {
            if (sourceUnit.BloodUnitStatus.BiohazardousWarningIndicator)
            {
                // Unlike the quarantine and expiry rules, a user without the role gets a generic
                // insufficient-privileges message rather than a rule-specific one.
                if (loggedUser.IsAuthorized(UserRoleType.CPRS))
                {
                    return new OverrideResponse(overrideAction, ValidMsg.UC026.BR42Biohazard(sourceUnit.EyeReadableUnitId, sourceUnit.ProductType.ProductTypeText), ExceptionType.ModifyBiohazard, sourceUnit, ModifyBusinessRule.BR42);
                }
                else
                {
                    return new AbortResponse(InfoMsg.Common.InsufficientSecurityPrivileges("modify a biohazardous unit"));
                }
            }

            return new ContinueResponse();
        }
    }
}
