using System;
using System.Data;
using System.Text;
using renrelio.vbecs.Common.Log;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Parsers
{
    /// <summary>
    /// Parses an ADT~A40 patient merge message, records the change when at least one of the two
    /// patients is already known, and always answers with an accepting ACK.
    /// </summary>
    public class PatientMergeHL7Parser
    {
        private readonly ILogger _eventsLogger = LogManager.Instance().LoggerLocator.GetLogger("SystemEvents");

        #region Private constants

        private const string INVALID_MERGE_FROM_PATIENT_NAME_INDICATOR = "MERGING INTO";
        private const string LAST_UPDATE_USER_VALUE = "MPIF";
        private const string CARRIAGE_RETURN = "\r";
        private const string PATIENT_MERGE_MESSAGE_TYPE = "ADT~A40";
        private const string ACK_MESSAGE_TYPE = "ACK";
        private const string ACK_TRIGGER_EVENT = "A40";

        #endregion
        # region Private Member Variables

        private string _message;
        private string _fromPatientDfn;
        private string _fromPatientIcn;
        private string _toPatientDfn;
        private string _toPatientIcn;
        private string _toPatientId;
        private string _messageControlID;
        private string[] _msh;
        private string[] _pid;
        private string[] _mrg;
        private char[] _delimiters;

        private DataTable _dtPatientChange;

        private Boolean _fromPatientInVbecs;
        private Boolean _toPatientInVbecs;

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

            // Checked before any parsing so a message on the wrong interface fails without being
            // logged or stored.
            if (intParms.InterfaceName != InterfaceName.PT_MERGE.ToString())
            {
                throw new HL7Exception("PatientMergeHL7Parser.ParseHL7Message can only be used with the Patient Merge HL7Interface");
            }

            // Validate Message Type is that of a Patient Merge
            if (HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(messageString) != PATIENT_MERGE_MESSAGE_TYPE)
            {
                throw new HL7Exception("Invalid Message Type");
            }

            // Failures inside this block are logged, mailed and marked as failed in the message
            // log, and are not rethrown, so the sender still receives an accepting ACK.
            try
            {
                #region Setup Message Segments

                // The flags are reset on every call because the same parser instance may handle
                // several messages.
                _fromPatientInVbecs = false;
                _toPatientInVbecs = false;
                _messageControlID = null;
                _message = messageString;
                _dtPatientChange = PatientChange.GetPatientChangeDataTable();

                // Load the data row
                _dtPatientChange.Rows.Add(_dtPatientChange.NewRow());

                // Fills the MSH, PID and MRG arrays that the identity and change steps read; a
                // missing PID or MRG makes the next step throw.
                LoadDataFromHL7Message();

                // Test the system id because this would be an egregious error that needs to be caught.
                if (_msh[10] != string.Empty)
                {
                    char[] messageProcessingId = _msh[10].ToCharArray();
                    // Only the first character of MSH-11 is compared with the configured
                    // processing ID, so a message meant for another processing environment is
                    // refused.
                    if (messageProcessingId[0] != intParms.ProcessingId)
                    {
                        throw new HL7Exception("Conflicting Processing ID in merge message, service is configured as " + intParms.ProcessingId.ToString() + " and the merge message contains a processing ID of " + messageProcessingId[0].ToString());
                    }
                }

                #endregion

                // Read before logging so the failure path can mark the same message; if an
                // exception happens earlier the failure update gets a null control ID.
                _messageControlID = HL7Utility.GetMessageControlID(_message);

                // When neither patient is known locally, nothing is logged or stored and the
                // message is still acknowledged.
                if (ValidateVbecsPatientIdentity())
                {
                    // Log And Stage The Message
                    HL7MessageLog.InsertMessageLog(HL7MessageLog.GetMessageDataForMessageLogInsert(messageString, MessageStatus.Validated, intParms, UpdateFunction.ReceiveHl7Message));
                    
                    // Runs after the validated log entry is written, so a failure here leaves that
                    // entry and then sets it to failed.
                    UpdatePatientChangeData();

                    // Mark Message As Completed
                    HL7MessageLog.UpdateMessageStatus(MessageStatus.Success, _messageControlID, null, 0, intParms.InterfaceName, UpdateFunction.UpdateHl7MessageLogStatus);
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Error processing patient merge message: " + HL7Utility.GetInnerExceptionFromException(ex);
                _eventsLogger.Error("VBECS Merge Interface: " + errorMsg);

                // Notify Administrator
                try
                {
                    HL7MailMessage notification = new HL7MailMessage();
                    // Mail failures are caught separately so the message log status is still set
                    // to failed.
                    notification.SendMessage(Hl7ServerParameterNames.VBECS_EmailAlertAddress, "VBECS.HL7@domain.example", "VBECS Patient Merge Error", errorMsg);
                }
                catch (Exception ex2)
                {
                    string error2 = "Unable to send mail message to Interface Administrator: " + HL7Utility.GetInnerExceptionFromException(ex2);
                    _eventsLogger.Error("VBECS Merge Interface: " + error2);
                }

                // Update Message As Failed
                HL7MessageLog.UpdateMessageStatus(MessageStatus.Failure, _messageControlID, ex.Message, 0, intParms.InterfaceName, UpdateFunction.UpdateHl7MessageLogStatus);
            }

            return BuildAckMessage(intParms, AckCodes.Accept, string.Empty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up both patients by their local ID and puts the matching GUIDs into the change
        /// row.
        /// </summary>
        private bool ValidateVbecsPatientIdentity()
        {
            if (_mrg == null)
            {
                throw new ArgumentNullException("_mrg");
            }

            if (_pid == null)
            {
                throw new ArgumentNullException("_pid");
            }

            string[] fromPatientIdArray = GetPatientIdFromPatientIdList(HL7Utility.ParseGetStringArray(_mrg[1], _delimiters[2].ToString()));
            _fromPatientIcn = fromPatientIdArray[0];
            _fromPatientDfn = fromPatientIdArray[1];

            if (_fromPatientDfn != null)
            {
                DataTable fromPatient = CprsOmgMessage.GetHl7Patient(null, _fromPatientDfn);
                // The from-patient counts as known only when exactly one row matches, while the
                // to-patient below counts when any rows match.
                if (fromPatient.Rows.Count == 1)
                {
                    _fromPatientInVbecs = true;
                    _dtPatientChange.Rows[0]["FromPatientGuid"] = (Guid)fromPatient.Rows[0]["PatientGuid"];
                }
            }

            string[] toPatientIdArray = GetPatientIdFromPatientIdList(HL7Utility.ParseGetStringArray(_pid[3], _delimiters[2].ToString()));
            _toPatientIcn = toPatientIdArray[0];
            _toPatientDfn = toPatientIdArray[1];
            _toPatientId = toPatientIdArray[2];

            if (_toPatientDfn != null)
            {
                DataTable toPatient = CprsOmgMessage.GetHl7Patient(null, _toPatientDfn);
                if (toPatient.Rows.Count > 0)
                {
                    _toPatientInVbecs = true;
                    _dtPatientChange.Rows[0]["ToPatientGuid"] = (Guid)toPatient.Rows[0]["PatientGuid"];
                }
            }

            // Default setting should be true.  
            // This is because when a change is recieved from MPI, it will always have one patient that already exists in VBECS
            return (_fromPatientInVbecs || _toPatientInVbecs);
        }

        /// <summary>
        /// Fills in the rest of the change row and inserts it with status "P".
        /// </summary>
        private void UpdatePatientChangeData()
        {
            _dtPatientChange.Rows[0]["PatientChangeGuid"] = Guid.NewGuid();
            _dtPatientChange.Rows[0]["PatientChangeStatusCode"] = "P";

            // Convert.ToInt64 gives 0 for a null ID and throws for text that is not a number.
            _dtPatientChange.Rows[0]["MergeFromVistaPatientId"] = Convert.ToInt64(_fromPatientDfn);
            _dtPatientChange.Rows[0]["MergeToVistaPatientId"] = Convert.ToInt64(_toPatientDfn);

            _dtPatientChange.Rows[0]["LastUpdateUser"] = LAST_UPDATE_USER_VALUE;
            _dtPatientChange.Rows[0]["LastUpdateFunctionId"] = UpdateFunction.UpdateHl7MessageLogStatus;

            // The from-patient's ICN and name are stored only when that patient is unknown; the
            // to-patient's details are stored only when the from-patient is known and the
            // to-patient is not.
            if (_fromPatientInVbecs == false)
            {
                _dtPatientChange.Rows[0]["FromPatientIcn"] = _fromPatientIcn;

                // Sometimes the patient name that is being merged into is in the name name field of the MRG segment
                // So if there is a message of "MERGING INTO" there, we need to not include that data in the name field
                if (_mrg[7].IndexOf(INVALID_MERGE_FROM_PATIENT_NAME_INDICATOR) == -1)
                {
                    string[] patientName = HL7Utility.ParseGetStringArray(_mrg[7], _delimiters[1].ToString());
                    _dtPatientChange.Rows[0]["FromPatientLastName"] = patientName[0];
                    _dtPatientChange.Rows[0]["FromPatientFirstName"] = patientName[1];
                    // Reading components 2 and 3 assumes the parse returns at least four name
                    // components.
                    if (patientName[2].Length > 0)
                    {
                        _dtPatientChange.Rows[0]["FromPatientMIddleName"] = patientName[2];
                    }
                    if (patientName[3].Length > 0)
                    {
                        _dtPatientChange.Rows[0]["FromPatientNameSuffix"] = patientName[3];
                    }
                }
            }
            else
            {
                if (_toPatientInVbecs == false)
                {
                    _dtPatientChange.Rows[0]["ToPatientIcn"] = _toPatientIcn;
                    // The third slot of the ID array holds the "SS" identifier, which is stored
                    // here as the SSN.
                    _dtPatientChange.Rows[0]["ToPatientSsn"] = _toPatientId;

                    string[] patientName = HL7Utility.ParseGetStringArray(_pid[5], _delimiters[1].ToString());
                    _dtPatientChange.Rows[0]["ToPatientLastName"] = patientName[0];
                    _dtPatientChange.Rows[0]["ToPatientFirstName"] = patientName[1];
                    if (patientName[2].Length > 0)
                    {
                        _dtPatientChange.Rows[0]["ToPatientMIddleName"] = patientName[2];
                    }
                    if (patientName[3].Length > 0)
                    {
                        _dtPatientChange.Rows[0]["ToPatientNameSuffix"] = patientName[3];
                    }

                    _dtPatientChange.Rows[0]["ToPatientSexCode"] = _pid[8];
                    // Throws on a missing or badly formed date of birth, which sends the whole
                    // message down the failure path.
                    _dtPatientChange.Rows[0]["ToPatientDob"] = HL7DateFormat.ConvertHL7DateTime(_pid[7]);
                }
            }

            // Store the Patient Change Data For Some Action Later On Down The Line.
            PatientChange.InsertPatientChange(_dtPatientChange.Rows[0]);
        }

        /// <summary>
        /// Returns a three-slot array of NI, PI and SS values; a type that does not appear stays
        /// null, and when a type repeats the last one wins.
        /// </summary>
        private string[] GetPatientIdFromPatientIdList(string[] patientIdList)
        {
            // This function will extract the Patient identifier from the list of IDs in the MRG/PID field,
            // taking into account the concept of multiple identifier types.
            // The return string array is the result for each of the identifiers PI, SS, and NI.

            const string MRG_PID_NATIONAL_ID_INDICATOR = "NI";
            const string MRG_PID_SSN_ID_INDICATOR = "SS";
            const string MRG_PID_DFN_ID_INDICATOR = "PI";

            // The array positions for the ID types are NI => [0], PI => [1], SS => [2].
            string[] returnArray = new string[3];

            for (int x = 0; x < patientIdList.Length; x++)
            {
                // Split each of the ID's into their component pieces and then do a switch statement
                string[] patientIdArray = HL7Utility.ParseGetStringArray(patientIdList[x], _delimiters[1].ToString());
                // Component 5 of each repetition holds the identifier type code.
                switch (patientIdArray[4])
                {
                    case MRG_PID_NATIONAL_ID_INDICATOR:
                        returnArray[0] = HL7Utility.ConvertString(patientIdArray[0]);
                        break;
                    case MRG_PID_DFN_ID_INDICATOR:
                        returnArray[1] = HL7Utility.ConvertString(patientIdArray[0]);
                        break;
                    case MRG_PID_SSN_ID_INDICATOR:
                        returnArray[2] = HL7Utility.ConvertString(patientIdArray[0]);
                        break;
                    default:
                        // Not an ID that we are interested in logging
                        break;
                }
            }

            return returnArray;
        }

        private void LoadDataFromHL7Message()
        {
            // Delimiters come from the message itself: [0] splits fields, [1] splits components
            // and [2] splits repetitions.
            _delimiters = HL7Utility.ParseGetMessageDelimiters(_message);
            _pid = null;
            _mrg = null;

            string[] hl7MessageSegments = HL7Utility.ParseGetAllMessageSegments(_message);

            // The last entry of the segment array is skipped, so a trailing segment with content
            // would be ignored; when a segment repeats, the last one found wins.
            for (int segmentIndex = 0; segmentIndex < hl7MessageSegments.Length - 1; segmentIndex++)
            {
                string[] segmentInfo = hl7MessageSegments[segmentIndex].Split(_delimiters[0]);
                switch (segmentInfo[0])
                {
                    case "MSH":
                        // The field indexes are one lower than in the HL7 standard, because
                        // splitting MSH on the field separator consumes MSH-1; _msh[10] is
                        // therefore MSH-11.
                        _msh = hl7MessageSegments[segmentIndex].Split(_delimiters[0]);
                        break;
                    case "PID":
                        _pid = hl7MessageSegments[segmentIndex].Split(_delimiters[0]);
                        break;
                    case "MRG":
                        _mrg = hl7MessageSegments[segmentIndex].Split(_delimiters[0]);
                        break;
                }
            }
        }

        /// <summary>
        /// The acknowledgment echoes the incoming message's control ID in MSA-2.
        /// </summary>
        private HL7AckMessage BuildAckMessage(HL7Interface intParms, AckCodes ackCode, string errorText)
        {
            StringBuilder sbACK = new StringBuilder();

            // Start this section off with the MSH segment type
            sbACK.Append(BuildMSHSegment(intParms));

            // MSA-1 - Ack Code
            sbACK.Append("MSA");
            sbACK.Append(intParms.FieldSeparator);
            sbACK.Append(ackCode);
            sbACK.Append(intParms.FieldSeparator);

            // MSA-2 - Message Control ID
            sbACK.Append(HL7Utility.GetMessageControlID(_message));
            sbACK.Append(intParms.FieldSeparator);

            // MSA-3 - Text Message Describing Any Possible Error
            sbACK.Append(errorText);

            // Always end a message with a carrage return
            sbACK.Append(CARRIAGE_RETURN);

            // Return the build message
            return new HL7AckMessage(sbACK.ToString());
        }

        private static string BuildMSHSegment(HL7Interface intParms)
        {
            // Package an HL7 Acknowledgment Message according to VistA 2.4 pg. 21-55
            StringBuilder sb = new StringBuilder();

            //Start this string off with the MSH segment type
            sb.Append("MSH");
            sb.Append(intParms.FieldSeparator);

            //Next is the encoding characters and a field separator, signifaing an empty second position
            sb.Append(intParms.EncodingCharacters);
            sb.Append(intParms.FieldSeparator);

            // Now we have the first MSH segment, which is our sending application ID
            sb.Append(intParms.VbecsApplicationId.Trim());
            sb.Append(intParms.FieldSeparator);

            // Then our sending facility
            sb.Append(intParms.VbecsFacilityId.Trim());
            sb.Append(intParms.FieldSeparator);

            // Now we have the first MSH segment, which is our VistA receiving application ID
            sb.Append(intParms.InterfaceApplicationId.Trim());
            sb.Append(intParms.FieldSeparator);

            // Then the receiving facility
            if (intParms.InterfaceFacilityId != null)
            {
                sb.Append(intParms.InterfaceFacilityId.Trim());
            }
            sb.Append(intParms.FieldSeparator);

            // Follow with the timestamp
            sb.Append(DateTime.Now.ToString("yyyyMMddHHmmsszzz").Replace(":", ""));
            sb.Append(intParms.FieldSeparator);

            //Empty security field, signified by consecutive field separators
            sb.Append(intParms.FieldSeparator);

            //Message type field
            sb.Append(ACK_MESSAGE_TYPE);
            // The first encoding character, the component separator, joins "ACK" and "A40".
            sb.Append(intParms.EncodingCharacters[0]);
            sb.Append(ACK_TRIGGER_EVENT);
            sb.Append(intParms.FieldSeparator);

            // Message Control Id field
            sb.Append("VBECS" + DateTime.Now.ToString("yMMddHHmmssfff"));
            sb.Append(intParms.FieldSeparator);

            // Processing Id field
            sb.Append(intParms.ProcessingId);
            sb.Append(intParms.FieldSeparator);

            // Version Id field
            sb.Append(intParms.VersionId.Trim());

            // Always end a message with a carrage return
            sb.Append(CARRIAGE_RETURN);

            return sb.ToString();
        }

        #endregion
    }
}
