/*
 * Handles ADT~A08 patient update messages of the PT_UPDATE interface. ParseHL7Message checks its
 * arguments, interface and message type, then LoadDataFromHL7Message fills the _msh, _pid and
 * _delimiters fields that every later private method reads, so it must run first. A patient found
 * by the PI identifier of PID-3 gets a Validated message log entry, a patient change row whose
 * from and to patient are the same, and then a Success status. Failures after the checks are
 * logged, mailed and marked Failure, and the sender still gets an accepting ACK; the checks
 * themselves throw.
 */
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Log;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Parsers
{
    /// <summary>
    /// Parses an ADT~A08 patient update message, records the patient's new name, sex and date of
    /// birth as a patient change when the patient is known, and always answers with an accepting
    /// ACK. A name longer than the service's Patient*NameMaximumLength settings allow fails the
    /// message.
    /// </summary>
    public class PatientUpdateHL7Parser
    {
        private readonly ILogger _eventsLogger = LogManager.Instance().LoggerLocator.GetLogger("SystemEvents");

        #region Private constants

        private const string LAST_UPDATE_USER_VALUE = "VISTA";
        private const string PATIENT_UPDATE_MESSAGE_TYPE = "ADT~A08";
        private const string FIRST_NAME_MAXIMUM_LENGTH = "PatientFirstNameMaximumLength";
        private const string LAST_NAME_MAXIMUM_LENGTH = "PatientLastNameMaximumLength";
        private const string MIDDLE_NAME_MAXIMUM_LENGTH = "PatientMiddleNameMaximumLength";
        private const string FULL_NAME_MAXIMUM_LENGTH = "PatientFullNameMaximumLength";

        #endregion
        # region Private Member Variables

        /// <summary>
        /// Split fields of the message being parsed; each call overwrites them, so one instance
        /// holds the state of one message at a time.
        /// </summary>
        private string[] _msh;
        private string[] _pid;
        /// <summary>
        /// Used here as: [0] field separator, [1] component separator, [2] repetition separator.
        /// </summary>
        private char[] _delimiters;
        private string _patientDfn;
        private Guid _patientGuid;

        #endregion
        # region Public Methods

        public HL7ProtocolMessage ParseHL7Message(HL7Interface intParms, string messageString)
        {
            if (intParms == null)
            {
                throw new System.ArgumentNullException("intParms");
            }

            if (messageString == null || messageString == string.Empty)
            {
                throw new System.ArgumentNullException("messageString");
            }

            if (intParms.InterfaceName != InterfaceName.PT_UPDATE.ToString())
            {
                throw new HL7Exception("PatientUpdateHL7Parser.ParseHL7Message can only be used with the Patient Update HL7Interface");
            }

            // These checks sit outside the try, so their exceptions reach the caller instead of
            // producing an ACK.
            if (HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(messageString) != PATIENT_UPDATE_MESSAGE_TYPE)
            {
                throw new HL7Exception("Invalid Message Type");
            }

            // As for merges, failures are logged, mailed and marked as failed in the message log,
            // and the sender still receives an accepting ACK.
            string messageControlId = null;
            try
            {
                LoadDataFromHL7Message(messageString);

                // Because MSH-1 is the separator itself, index 10 of the split MSH is MSH-11, the
                // processing ID. Only its first character is compared, and an empty field skips
                // the check.
                if (_msh[10] != string.Empty && _msh[10][0] != intParms.ProcessingId)
                {
                    throw new HL7Exception("Conflicting Processing ID in update message, service is configured as " + intParms.ProcessingId.ToString() + " and the update message contains a processing ID of " + _msh[10][0].ToString());
                }

                // Read only after the processing ID check, so an earlier failure leaves it null
                // when the Failure status is written below.
                messageControlId = HL7Utility.GetMessageControlID(messageString);

                // An update of a patient VBECS does not know is acknowledged and not stored.
                if (ValidateVbecsPatientIdentity())
                {
                    // The log entry is written as Validated before the change is stored and set to
                    // Success only after it, so a failure in between is marked Failure by the
                    // catch.
                    HL7MessageLog.InsertMessageLog(HL7MessageLog.GetMessageDataForMessageLogInsert(messageString, MessageStatus.Validated, intParms, UpdateFunction.ReceiveHl7Message));
                    UpdatePatientChangeData();
                    HL7MessageLog.UpdateMessageStatus(MessageStatus.Success, messageControlId, null, 0, intParms.InterfaceName, UpdateFunction.UpdateHl7MessageLogStatus);
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Error processing patient update message: " + HL7Utility.GetInnerExceptionFromException(ex);
                _eventsLogger.Error("VBECS Patient Update Interface: " + errorMsg);

                try
                {
                    new HL7MailMessage().SendMessage(Hl7ServerParameterNames.VBECS_EmailAlertAddress, "VBECS.HL7@domain.example", "VBECS Patient Update Error", errorMsg);
                }
                catch (Exception ex2)
                {
                    _eventsLogger.Error("VBECS Patient Update Interface: Unable to send mail message to Interface Administrator: " + HL7Utility.GetInnerExceptionFromException(ex2));
                }

                // Marks the message Failure in the log with the exception's own message, while the
                // mail and the event log get the inner exception text.
                HL7MessageLog.UpdateMessageStatus(MessageStatus.Failure, messageControlId, ex.Message, 0, intParms.InterfaceName, UpdateFunction.UpdateHl7MessageLogStatus);
            }

            // Reached on success, on an unknown patient and after a failure alike, so the sender
            // never resends.
            return HL7AckMessage.BuildAckMessage(messageString, AckCodes.Accept, string.Empty);
        }

        #endregion

        #region Private Methods

        private void LoadDataFromHL7Message(string message)
        {
            _delimiters = HL7Utility.ParseGetMessageDelimiters(message);
            _msh = null;
            _pid = null;

            // A repeated MSH or PID segment replaces the earlier one, so the last one wins.
            foreach (string segment in HL7Utility.ParseGetAllMessageSegments(message))
            {
                string[] fields = segment.Split(_delimiters[0]);
                if (fields[0] == "MSH")
                {
                    _msh = fields;
                }
                else if (fields[0] == "PID")
                {
                    _pid = fields;
                }
            }

            // A missing PID would fail every later _pid index, so it is rejected here and ends as
            // a Failure.
            if (_pid == null)
            {
                throw new HL7Exception("The update message has no PID segment.");
            }
        }

        /// <summary>
        /// Finds the patient by the local ID (PI) of PID-3.
        /// </summary>
        private bool ValidateVbecsPatientIdentity()
        {
            _patientDfn = GetPatientId("PI");
            if (_patientDfn == null)
            {
                return false;
            }

            DataTable patient = CprsOmgMessage.GetHl7Patient(null, _patientDfn);
            // Zero or several matches both count as unknown, and the update is acknowledged
            // without being stored.
            if (patient.Rows.Count != 1)
            {
                return false;
            }

            _patientGuid = (Guid)patient.Rows[0]["PatientGuid"];
            return true;
        }

        /// <summary>
        /// The PID-3 identifier of the type (NI, PI or SS); null where there is none.
        /// </summary>
        private string GetPatientId(string idType)
        {
            string id = null;
            foreach (string repetition in HL7Utility.ParseGetStringArray(_pid[3], _delimiters[2].ToString()))
            {
                string[] components = HL7Utility.ParseGetStringArray(repetition, _delimiters[1].ToString());
                // Component 4 is the identifier type code and component 0 the ID. For
                // "123^^^X^PI~456^^^X^NI", PI gives "123" and NI gives "456". Where several
                // repetitions carry the type, the last one wins.
                if (components.Length > 4 && components[4] == idType)
                {
                    id = HL7Utility.ConvertString(components[0]);
                }
            }
            return id;
        }

        /// <summary>
        /// Stores the patient's new identity as a change from and to the same patient.
        /// </summary>
        private void UpdatePatientChangeData()
        {
            // PID-5 is read as family^given^middle^suffix. Only the family name is required, and
            // missing trailing parts become empty.
            string[] patientName = HL7Utility.ParseGetStringArray(_pid[5], _delimiters[1].ToString());
            string lastName = HL7Utility.ConvertString(patientName[0]);
            string firstName = patientName.Length > 1 ? HL7Utility.ConvertString(patientName[1]) : string.Empty;
            string middleName = patientName.Length > 2 ? HL7Utility.ConvertString(patientName[2]) : string.Empty;
            string suffix = patientName.Length > 3 ? HL7Utility.ConvertString(patientName[3]) : string.Empty;

            CheckNameLength(lastName, LAST_NAME_MAXIMUM_LENGTH);
            CheckNameLength(firstName, FIRST_NAME_MAXIMUM_LENGTH);
            CheckNameLength(middleName, MIDDLE_NAME_MAXIMUM_LENGTH);
            // The full name is checked in the form LAST,FIRST MIDDLE. Trim drops the trailing
            // space when there is no middle name: "DOE", "JOHN", "" gives "DOE,JOHN", 8
            // characters.
            CheckNameLength((lastName + "," + firstName + " " + middleName).Trim(), FULL_NAME_MAXIMUM_LENGTH);

            DataTable patientChange = PatientChange.GetPatientChangeDataTable();
            DataRow row = patientChange.NewRow();
            row["PatientChangeGuid"] = Guid.NewGuid();
            row["PatientChangeStatusCode"] = "P";
            row["FromPatientGuid"] = _patientGuid;
            row["ToPatientGuid"] = _patientGuid;
            // A non-numeric local ID throws here and ends the message as a Failure.
            row["MergeFromVistaPatientId"] = Convert.ToInt64(_patientDfn);
            row["MergeToVistaPatientId"] = Convert.ToInt64(_patientDfn);
            // An absent ICN (NI) or SSN (SS) is stored as a database null.
            row["ToPatientIcn"] = (object)GetPatientId("NI") ?? DBNull.Value;
            row["ToPatientSsn"] = (object)GetPatientId("SS") ?? DBNull.Value;
            row["ToPatientLastName"] = lastName;
            row["ToPatientFirstName"] = firstName;
            // Empty middle names and suffixes are left unset rather than stored as empty strings.
            if (middleName.Length > 0)
            {
                row["ToPatientMIddleName"] = middleName;
            }
            if (suffix.Length > 0)
            {
                row["ToPatientNameSuffix"] = suffix;
            }
            // PID-8 sex and PID-7 date of birth are taken as sent, the date converted from HL7
            // form.
            row["ToPatientSexCode"] = _pid[8];
            row["ToPatientDob"] = HL7DateFormat.ConvertHL7DateTime(_pid[7]);
            row["LastUpdateUser"] = LAST_UPDATE_USER_VALUE;
            row["LastUpdateFunctionId"] = UpdateFunction.UpdateHl7MessageLogStatus;
            patientChange.Rows.Add(row);

            PatientChange.InsertPatientChange(row);
        }

        /// <summary>
        /// Fails the message when the name is longer than the setting allows; no setting, no limit.
        /// </summary>
        private static void CheckNameLength(string name, string maximumLengthSetting)
        {
            string maximumLength = ConfigurationManager.AppSettings[maximumLengthSetting];
            // With a setting of 30, a 31-character name fails the message. A non-numeric setting
            // also throws, through Int32.Parse, and fails it the same way.
            if (maximumLength != null && name.Length > Int32.Parse(maximumLength, CultureInfo.InvariantCulture))
            {
                throw new HL7Exception(StrRes.SysErrMsg.Common.PatientNameTooLong().ResString);
            }
        }

        #endregion
    }
}
