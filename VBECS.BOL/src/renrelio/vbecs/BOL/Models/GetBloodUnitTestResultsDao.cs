using System;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Row shape returned for a blood unit's test results; columns map by property name.
    /// </summary>
    public class GetBloodUnitTestResultsDao
    {
        #region Data Access Members

        /// <summary>
        /// Globally unique identifier for an object instance.
        /// </summary>
        public Guid BloodUnitTestGuid { get; set; }

        /// <summary>
        /// The unique identifier of the unit.
        /// </summary>
        public Guid BloodUnitGuid { get; set; }

        /// <summary>
        /// The type of test performed compatible with BLD*1*10 TEST
        /// </summary>
        public int BloodTestTypeId { get; set; }

        /// <summary>
        /// The date/time the test is performed
        /// </summary>
        public DateTime TestDate { get; set; }

        /// <summary>
        /// Identification of the technologist who performed the test.
        /// </summary>
        public string TestTechId { get; set; }

        /// <summary>
        /// Of an order or  a challenge:
        /// When an order is the source of a new instance the Ordered Test Guid is used.
        /// When a challenge is the source of a new instance the Blood Unit Confirmation Challenge
        ///		Guid is used.
        /// Used to link back to the challenge or ordered test.
        /// </summary>
        public Guid OrderedTestGuid { get; set; }

        /// <summary>
        /// The laboratory testing method that was performed.
        /// E.g. Tube, Antiglobulin, Gel
        /// </summary>
        public string TestingMethodCode { get; set; }

        /// <summary>
        /// Identification of the technologist who performed the test.
        /// </summary>
        public string EntryTechId { get; set; }

        /// <summary>
        /// Indicates whether this test result indicates another test result.
        /// </summary>
        public bool CorrectedResultIndicator { get; set; }

        /// <summary>
        /// Guid for Antisera typign entry.
        /// </summary>
        public Guid AntiseraWorklistTypingGuid { get; set; }

        /// <summary>
        /// Worklist guid for confirmation or antibody identification rule persistence.
        /// </summary>
        public Guid ConfirmationWorklistUnitGuid { get; set; }

        /// <summary>
        /// Displayed text of the test result.
        /// E.g. +4
        /// </summary>
        public string TestResultId { get; set; }

        /// <summary>
        /// Date the test was deleted.
        /// </summary>
        public DateTime InactivateDate { get; set; }

        /// <summary>
        /// Test Comments may be entered in conjunction with some Test Results.
        /// </summary>
        public string TestComments { get; set; }

        /// <summary>
        /// Identifies which method was used to enter test results for this test.
        /// </summary>
        public string EntryMethodCode { get; set; }

        /// <summary>
        /// The Blood Bank identifier for the facility where this transaction took place.
        /// </summary>
        public string DivisionCode { get; set; }

        /// <summary>
        /// This flag is used to inform the system whether it should act as though it was never entered
        /// </summary>
        public string RecordStatusCode { get; set; }

        /// <summary>
        /// Unique binary value which changes when the record is updated.
        /// </summary>
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// The text version of the test result.
        /// E.g. Equal
        /// </summary>
        public string TestResultText { get; set; }

        /// <summary>
        /// The name of the instrument the test ran on.
        /// </summary>
        public string AutoInstrumentName { get; set; }

        /// <summary>
        /// For instrument entries, the rack identifier.
        /// </summary>
        public Guid RackGuid { get; set; }

        #endregion Data Access Members
    }
}
