using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Contains data relvent to displaying a blood unit as seen on the select units for assignment screen.  A proper DTO class
    /// is the prefered method of doing these actions, but due to on site coding constraints, this shortcut was taken.
    /// </summary>
    public class SelectUnitsModel
    {
        /// <summary>
        /// Setters are private, so instances are filled by the data access layer rather than by
        /// callers.
        /// </summary>
        public Guid BloodUnitGuid { get; private set; }
        public String EyeReadableUnitId { get; private set; }
        public Guid BloodProductGuid { get; private set; }
        public String ProductShortName { get; private set; }
        public String ProductTypeName { get; private set; }
        public String LabelTypeCode { get; private set; }
        public Char DonationTypeCode { get; private set; }
        public String UnitDivisionId { get; private set; }
        public String UnitProductCode { get; private set; }
        public String AboRh { get; private set; }
        public DateTime UnitExpirationDate { get; private set; }
        public String DonationTypeText { get; private set; }
        public String UnitStatusText { get; private set; }
        public Boolean QuarantineIndicator { get; private set; }
        public Boolean PresumedTransfusedIndicator { get; private set; }
        public Boolean BiohazardousWarningIndicator { get; private set; }
        public DateTime UnitInDate { get; private set; }
        public Boolean ContaminatedWithRBC { get; private set; }

        //Negative Rhs
        public Boolean IsCMVNegative { get; private set; }
        public Boolean IsSickleCellNegative { get; private set; }

        //Used to display / hide restricted
        public String PatientLastName { get; private set; }
        public String PatientFirstName { get; private set; }
        public String PatientMiddleName { get; private set; }
        public String PatientNameSuffix { get; private set; }
        public Guid DirectedPatientGuid { get; private set; }

        public String BloodTypeCode { get; private set; }
        public Char  RhFactorCode  { get; private set; }
        public Char UnitStatusCode { get; private set; }
        public Int32 ComponentClassId { get; private set; }
        public String ActiveAntigens { get; private set; }


        /// <summary>
        /// Built from the directed patient's name parts; used when showing a restricted unit.
        /// </summary>
        public String RestrictedDisplayName
        {
            get
            {
                return Patient.BuildDisplayName(this.PatientFirstName, this.PatientMiddleName, this.PatientLastName, this.PatientNameSuffix);
            }
        }

        /// <summary>
        /// Combines the product code, donation type and division according to the unit's label
        /// type.
        /// </summary>
        public String FullProductCode
        {
            get
            {
                return BloodUnit.GetFullProductCode(Utility.GetBarcodeTypeFromString(this.LabelTypeCode), 
                    this.UnitProductCode, this.DonationTypeCode, this.UnitDivisionId);
            }
        }

        public String UnitStatusTextDescriptive
        {
            get
            {
                // Example: presumed, quarantined unit with status "Transfused" reads "Presumed
                // Transfused (Quarantined)".
                System.Text.StringBuilder statusTextDescriptive = new System.Text.StringBuilder();
                if (this.PresumedTransfusedIndicator)
                    statusTextDescriptive.Append("Presumed ");
                statusTextDescriptive.Append(this.UnitStatusText);
                if (this.QuarantineIndicator)
                    statusTextDescriptive.Append(" (Quarantined)");
                if (this.BiohazardousWarningIndicator)
                    statusTextDescriptive.Append(" (Biohazardous)");
                return statusTextDescriptive.ToString();
            }
        }

        public String RecordStatusCode { get; private set; }

        #region Antigen Filtering

        /// <summary>
        /// Provides access to the list of antigens in this unit.  Returns an empty
        /// list when the unit does not have antigens.
        /// </summary>
        public IEnumerable<string> AntigenList
        {
            get
            {
                // Antigens arrive as one semicolon-separated string; null gives an empty list.
                if(this.ActiveAntigens != null)
                    return this.ActiveAntigens.Split(new char[] { ';' });
                else
                    return new string[0]; // Empty list
            }
        }

        /// <summary>
        /// Tests whether any elements in the input are in this objects list of antigens.
        /// </summary>
        /// <param name="filterSelectedAntigens">Any selected antigens to filter by.</param>
        /// <returns>true iff this object's antigens contain at least one antigen in the user selection.</returns>
        public Boolean ContainsAntigens(IEnumerable<string> filterSelectedAntigens)
        {
            // An empty filter always gives false.
            return this.AntigenList.Intersect(filterSelectedAntigens).Count() > 0;
        }

        #endregion Antigen Filtering

        /// <summary>
        /// Overrides Object.Equals. 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Units are equal when they are the same blood unit, whatever other fields differ.
            SelectUnitsModel unitTemp = obj as SelectUnitsModel;
            if (unitTemp == null)
                return false;
            return unitTemp.BloodUnitGuid == this.BloodUnitGuid;
        }

        public override int GetHashCode()
        {
            return this.BloodUnitGuid.GetHashCode();
        }
    }
}
