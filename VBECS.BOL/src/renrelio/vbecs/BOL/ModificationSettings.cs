/*
 * Holds the user's choices for a unit modification and reports broken rules as each one changes.
 * Each setter returns early on an unchanged value; otherwise it stores the value and calls
 * RuleBroken with a rule name and a private IsXxxRuleBroken check. The rule names come from
 * GetCurrentMethod inside the setters, so they read "set_Modification", "set_ModificationMethod"
 * and so on. Changing the method clears the weld indicator, which in turn re-checks the weld rule.
 * Edit-pool mode turns off the method and modification rules. TreatMethodAsOpen reduces a sterile
 * connecting device transfer to open or closed, based on the weld answer.
 */
using System;
using System.Reflection;
using renrelio.vbecs.Common;
using System.Data;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// ModificationSettings is a top level business rules component 
    /// 
    /// It contains the following rules:
    /// 
    /// ModificationMethod - Cannot be invalid
    /// Modification - Must be assigned
    /// ModificationDateTime - Must be within the allowed range
    /// ModificationTechId - Cannot be empty
    /// WeldIndicator - Must be set for a sterile connecting device
    /// </summary>
    public class ModificationSettings : BaseBusinessObject
    {
        /// <summary>
        /// When true, IsModificationMethodRuleBroken and IsModificationRuleBroken report false
        /// whatever the values are.
        /// </summary>
        private bool _isEditPool;
        /// <summary>
        /// Null means the weld question is unanswered; only the SCDTransfer method requires an
        /// answer.
        /// </summary>
        private System.Nullable<bool> _weldCompleteIndicator;

        public ModificationSettings()
        {
        }

        private ProductModificationParameter _modification = new ProductModificationParameter();

        public ProductModificationParameter Modification
        {
            get
            {
                return this._modification;
            }
            set
            {
                // Assigning the current value returns before RuleBroken, so the rule is not raised
                // again.
                if (this._modification == value)
                    return;

                this._modification = value;
                // GetCurrentMethod().Name here yields "set_Modification", the same name IsEditPool
                // uses to re-raise this rule.
                RuleBroken(MethodBase.GetCurrentMethod().Name, IsModificationRuleBroken);
            }
        }

        /// <summary>
        /// Invalid until a method is chosen, and outside edit-pool mode
        /// IsModificationMethodRuleBroken reports Invalid as broken.
        /// </summary>
        private ModifyUnitMethod _modificationMethod = ModifyUnitMethod.Invalid;

        public ModifyUnitMethod ModificationMethod
        {
            get
            {
                return this._modificationMethod;
            }
            set
            {
                if (this._modificationMethod == value)
                    return;

                this._modificationMethod = value;

                // The new method is already stored at this point, so the weld setter's check sees
                // it. Choosing SCDTransfer therefore raises the weld rule as broken at once, and
                // any other method clears it.
                this.WeldCompleteIndicator = null;

                RuleBroken(MethodBase.GetCurrentMethod().Name, this.IsModificationMethodRuleBroken);
            }
        }

        /// <summary>
        /// Display text; Invalid and any method not listed here give "Unknown".
        /// </summary>
        public string ModificationMethodText
        {
            get
            {
                if (this.ModificationMethod.Equals(ModifyUnitMethod.Open))
                {
                    return "Open";
                }
                if (this.ModificationMethod.Equals(ModifyUnitMethod.Closed))
                {
                    return "Closed";
                }
                if (this.ModificationMethod.Equals(ModifyUnitMethod.SCDTransfer))
                {
                    return "Sterile Connecting Device";
                }
                return "Unknown";
            }
        }

        /// <summary>
        /// Defaults to the division's current date and time at construction, not to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _modificationDateTime = VBECSDateTime.GetDivisionCurrentDateTime();

        public DateTime ModificationDateTime
        {
            get
            {
                return this._modificationDateTime;
            }
            set
            {
                if (this._modificationDateTime == value)
                    return;

                this._modificationDateTime = value;
                // Raised under "set_ModificationDateTime".
                RuleBroken(MethodBase.GetCurrentMethod().Name, this.IsModificationDateTimeRuleBroken);
            }

        }

        private string _modificationTechId = string.Empty;
        public string ModificationTechId
        {
            get { return this._modificationTechId; }
            set
            {
                if (this._modificationTechId == value)
                    return;
                this._modificationTechId = value;
                // Whitespace-only text counts as missing, so a tech id of "  " breaks the rule.
                RuleBroken(MethodBase.GetCurrentMethod().Name, this.IsModificationTechIdRuleBroken);

            }
        }

        public bool IsEditPool
        {
            get { return this._isEditPool; }
            set
            {
                if (this._isEditPool == value)
                    return;
                this._isEditPool = value;
                // Edit-pool mode exempts the method and modification rules, so toggling it must
                // re-raise them under the names their setters give them even though neither
                // value changed.
                RuleBroken("set_ModificationMethod", this.IsModificationMethodRuleBroken);
                RuleBroken("set_Modification", this.IsModificationRuleBroken);
            }
        }

        private bool IsModificationMethodRuleBroken
        {
            get
            {
                if (this.IsEditPool)
                    return false;

                return this.ModificationMethod == ModifyUnitMethod.Invalid;
            }
        }

        private bool IsModificationRuleBroken
        {
            get
            {
                return this.Modification.IsUnAssigned && !this.IsEditPool;
            }
        }

        private bool IsModificationDateTimeRuleBroken
        {
            get
            {
                // Both bounds are inclusive: a time equal to the minimum or the maximum is not
                // broken.
                return this.ModificationDateTime < BaseModifyController.MinimumModificationDateTime ||
                    this.ModificationDateTime > BaseModifyController.MaximumModificationDateTime;
            }
        }

        private bool IsModificationTechIdRuleBroken
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.ModificationTechId);
            }
        }

        private bool IsWeldIndicatorRuleBroken
        {
            get
            {
                // Methods other than SCDTransfer never need a weld answer, so the rule cannot be
                // broken for them.
                if (this.ModificationMethod != ModifyUnitMethod.SCDTransfer)
                    return false;
                return !this.WeldCompleteIndicator.HasValue;
            }
        }

        public System.Nullable<bool> WeldCompleteIndicator
        {
            get { return this._weldCompleteIndicator; }
            // There is no equality check here, so assigning the same value still re-raises the
            // "WeldIndicator" rule.
            set
            {
                this._weldCompleteIndicator = value;
                RuleBroken("WeldIndicator", this.IsWeldIndicatorRuleBroken);
            }
        }

        /// <summary>
        /// With SCDTransfer, welded (true) maps to Closed and gives false, and not welded (false)
        /// maps to Open and gives true. SCDTransfer with no answer keeps its own value and so gives
        /// false, like Closed and Invalid.
        /// </summary>
        internal bool TreatMethodAsOpen
        {
            get
            {
                var treatAsMethod = this.ModificationMethod;

                // if it is SCD, treat it as closed when welded, otherwise as open
                if (this.ModificationMethod == ModifyUnitMethod.SCDTransfer)
                    if (WeldCompleteIndicator.HasValue)
                        treatAsMethod = this.WeldCompleteIndicator.Value ? ModifyUnitMethod.Closed : ModifyUnitMethod.Open;
                
                return treatAsMethod == ModifyUnitMethod.Open;
            }
        }

        /// <summary>
        /// Thaw, irradiate and any pool modification allow several source units to be selected; all
        /// others allow one.
        /// </summary>
        public bool AllowMultipleSourceUnitSelection
        {
            get
            {
                return this.Modification.IsThaw || this.Modification.IsIrradiate || this.Modification.IsAnyPoolType;
            }
        }

        /// <summary>
        /// These settings are not persisted through rows; the row is returned untouched.
        /// </summary>
        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            // nothing to do here
            return dtRow;
        }

        protected override void LoadFromDataRow(DataRow dtRow)
        {
            // nothing to do here
        }

        /// <summary>
        /// The copy goes through the public setters, so the new instance raises its rules as each
        /// value lands. ModificationMethod is assigned before WeldCompleteIndicator, because the
        /// method setter clears the weld answer; reversing the two would lose the copied indicator.
        /// The tech id is read from the field, which holds the same value as the property.
        /// </summary>
        public object  Clone()
        {
            return new ModificationSettings
            {
                Modification = this.Modification,
                ModificationDateTime = this.ModificationDateTime,
                ModificationMethod = this.ModificationMethod,
                ModificationTechId = this._modificationTechId,
                WeldCompleteIndicator = this.WeldCompleteIndicator,
                IsEditPool = this.IsEditPool
            };
        }
    }
}
