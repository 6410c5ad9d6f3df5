using System;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Class used to DB SP renrelio.vbecs.DataAccess.GetBloodUnitAssignedPatientSpecimens
    /// </summary>
    public class GetBloodUnitAssignedPatientSpecimensDao
    {
        /// <summary>
        /// The Patient Identifier
        /// </summary>
        public Guid PatientGuid { get; set; }

        /// <summary>
        /// The patients full display name
        /// </summary>
        public String PatientDisplayName { get; set; }

        /// <summary>
        /// The Patient's VistA ID
        /// </summary>
        public String DisplayVistaPatientId { get; set; }

        /// <summary>
        /// Blood Bank patient's identifier
        /// </summary>
        public String SpecimenUid { get; set; }

        /// <summary>
        /// Specimen's expiration date
        /// </summary>
        public DateTime SpecimenExpirationDate { get; set; }

        /// <summary>
        /// Unique GUID for patient specimen object
        /// </summary>
        public Guid PatientSpecimenGuid { get; set; }

        /// <summary>
        /// Unique value which changes when record is updated
        /// </summary>
        public Byte[] RowVersion { get; set; }

        /// <summary>
        /// The ordered component unique identifer
        /// </summary>
        public Guid OrderedComponentGuid { get; set; }

        /// <summary>
        /// The ordered unit unique identifer
        /// </summary>
        public Guid OrderedUnitGuid { get; set; }

        /// <summary>
        /// The ordered test unique identifer
        /// </summary>
        public Guid OrderedTestGuid { get; set; }

        /// <summary>
        /// The date/time the ordered test was selected.
        /// </summary>
        public DateTime SelectedDate { get; set; }

        /// <summary>
        /// The tech id who selected the test.
        /// </summary>
        public String SelectedTechId { get; set; }

        /// <summary>
        /// Boolean indicating whether the ordered unit assignment requires crossmatch.
        /// </summary>
        public Boolean CrossmatchRequiredIndicator { get; set; }

        /// <summary>
        /// The date/time crossmatch passed/failed for the ordered unit assignment.
        /// </summary>
        public DateTime CrossmatchDate { get; set; }

        /// <summary>
        /// The code indicating the compatibility for the ordered unit assignment.
        /// </summary>
        public String CrossmatchResultCode { get; set; }

        /// <summary>
        /// The tech id who performed the compatibility for the ordered unit assignment.
        /// </summary>
        public String CrossmatchTechId { get; set; }

        /// <summary>
        /// The Blood Bank identifier for the facility where this unit was entered into inventory
        /// </summary>
        public String DivisionCode { get; set; }

        /// <summary>
        /// Boolean indicating if this object represents an actively selected assignment.
        /// </summary>
        public string RecordStatusCode { get; set; }
    }
}
