using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Parsers
{
    /// <summary>
    /// Parses automated instrument HL7 messages and builds the acknowledgment to return. The last
    /// message and acknowledgment are kept in instance fields, so one instance handles one message
    /// at a time.
    /// </summary>
    public class AutoInstrumentHL7Parser
    {
        private const string ORU_CLINICAL_ORDER_MESSAGE = "ORU^R01";
        private HL7ProtocolMessage _ackMessage;
        private HL7AIOruMessage _oruMessage;

        /// <summary>
        /// Converts the test panel name received in the incoming HL7 message 
        /// into a the corresponding VBECS BloodTestPanelName value
        /// </summary>
        /// <param name="testPanelName">The name received in the HL7 message</param>
        /// <returns>The corresponding BloodTestPanelName value; an unknown name throws a KeyNotFoundException</returns>
        private static BloodTestPanelName TestPanelNameToTestPanelEnum(String testPanelName)
        {
            // The map is rebuilt on every call. Keys must match the OBR test name exactly,
            // including case and spacing.
            var dctTestPanelNameTypeMaps = new Dictionary<string, int> 
                    {
                        {"Unit ABORh", (int) BloodTestPanelName.UnitABORh},
                        {"Patient ABORh", (int) BloodTestPanelName.Patient_ABORh},
                        {"Antigen Typing", (int) BloodTestPanelName.Antigen_Typing},
                        {"Weak D", (int) BloodTestPanelName.Weak_D},
                        {"TAS", (int) BloodTestPanelName.TAS},
                        {"ABS", (int) BloodTestPanelName.ABS},
                        {"DAT", (int) BloodTestPanelName.DAT},
                        {"XM", (int) BloodTestPanelName.XM}
                    };
            // An unknown name throws KeyNotFoundException and a null name throws
            // ArgumentNullException. The caller catches both and records them as validation
            // errors.
            return (BloodTestPanelName) dctTestPanelNameTypeMaps[testPanelName];
        }


        #region Public Methods


        /*Parse an HL7 Message String that was sent to VBECS by an HL7 interface that is a automated instrument.  Returns the
         * Ack message to the caller.  This will either be an AA, AE or AR. 
         * The string passed in is the entire HL7 message, and contained all the elements(segments) in the message.  */

        /// <summary>
        /// Parse a message received from the AIP and update the application. 
        /// </summary>
        /// <param name="intParms">The interface information</param>
        /// <param name="messageString">The HL7 message from the AIP</param>
        /// <returns>An HL7 message to send back to the AIP for acknowledgment.</returns>
        public HL7ProtocolMessage ParseHL7Message(HL7Interface intParms, String messageString)
        { 
            if (intParms == null)
                throw new ArgumentNullException("intParms");

            // The name check compares against the enum's ToString() text, so renaming the enum
            // member changes the accepted interface name.
            if (intParms.InterfaceName != InterfaceName.Auto_Instrument.ToString())
                throw new HL7Exception("AutoInstrumentHL7Parser.ParseHL7Message can only be used with the Auto_Instrument HL7Interface");

            // An empty string is rejected the same way as null.
            if (messageString == null || messageString == String.Empty)
                throw new ArgumentNullException("messageString");

            // Clear the state left from the previous call so a failure cannot return an earlier
            // acknowledgment.
            _ackMessage = null;
            _oruMessage = null;
            // Only ORU^R01 is handled. Any other type throws HL7Exception before anything is
            // logged or acknowledged.
            if (HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(messageString) == ORU_CLINICAL_ORDER_MESSAGE)
            {
                try
                {
                    _oruMessage = new HL7AIOruMessage(messageString);
                    _ackMessage = ProcessOruMessage(intParms, _oruMessage);
                }
                catch (Exception ex)
                {
                    String errorText = "Exception Message:\n" + HL7Utility.GetInnerExceptionFromException(ex);
                    // Whether construction or processing threw, the code is AE.
                    _ackMessage = HL7AckMessage.BuildAckMessage(messageString, AckCodes.AE, errorText);
                    // This logs the raw string again with Error status, because a construction
                    // failure happens before ProcessOruMessage writes its own log row.
                    InsertUpdateMessageLog(messageString, _ackMessage, MessageStatus.Error, intParms, HL7Utility.GetInnerExceptionFromException(ex));
                    
                    // The acknowledgment travels inside the exception, so the caller can still
                    // answer the instrument after a failure.
                    throw new Hl7AckException(_ackMessage, "Auto_Instrument HL7 Parser caught System.Exception", ex);
                }
            }
            else
            {
                //Type was not ORU, 
                throw new HL7Exception("Unsupported Message Type of (" + HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(messageString) + ") was received for the Auto Instrument Interface.\n\nHL7 Message:\n" + messageString);
            }
            return _ackMessage;
        }

        
        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Processes an ORU message received from the AIP. 
        /// </summary>
        /// <param name="intParms">Interface and Division information for VBECS</param>
        /// <param name="message">The ORU message to process</param>
        /// <returns>An AA or AR message</returns>
        private static HL7ProtocolMessage ProcessOruMessage(HL7Interface intParms, HL7AIOruMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            HL7ProtocolMessage ackMessage = null;
            //Insert the message into the message log.
            var messageData = HL7MessageLog.GetMessageDataForMessageLogInsert(message.GetMessage(), MessageStatus.Parsing, intParms, UpdateFunction.HL7AIParser);
            // The row is logged with Parsing status first, because every later status update finds
            // it by MessageControlID.
            HL7MessageLog.InsertMessageLog(messageData);

            //Validate message can be processed by VBECS
            List<string> validationErrors = new List<string>();

            // Check the Active indicator - the HL7 message should only get processed if the indicator is on
            if (intParms.InterfaceActiveIndicator)
            {
                //Check to ensure divison is not a Transfusion Only Division
                DataRow division = Division.GetDivision(message.Msh.ReceivingFacility);
                // If no division matches the receiving facility, this check is skipped and
                // processing continues. ServiceTypeIndicator false marks a transfusion-only
                // division.
                if (division != null && (!(bool) division["ServiceTypeIndicator"]))
                {
                    string errorText = String.Format("Divsion: {0} is configured as a transfusion only facility.", (string)division["DivisionName"]);
                    validationErrors.Add(errorText);
                    // Aggregate puts later entries before earlier ones. For ["a","b"] it returns
                    // "b" + NewLine + "a", and a single entry comes back unchanged. An empty list
                    // would throw InvalidOperationException, so each call site adds an entry first
                    // or checks Count.
                    String errorString = validationErrors.Aggregate((workingSentence, next) => next + Environment.NewLine + workingSentence);
                    ackMessage = HL7AckMessage.BuildAckMessage(message.Message, AckCodes.AA, errorString);
                    // The acknowledgment's control ID is linked before the status update, so the
                    // log row carries both IDs.
                    HL7MessageLog.InsertAckMessageControlId(message.MessageControlID, ackMessage.GetMessageControlID(), MessageStatus.Error, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                    HL7MessageLog.UpdateMessageStatus(MessageStatus.Error, message.MessageControlID, errorString, 0, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                    return ackMessage;
                }
            }
            else
            {
                // A disabled interface is still acknowledged and logged, but no results are
                // processed.
                string errorText = string.Format("Automated Interface is disabled.");
                validationErrors.Add(errorText);
                String errorString = validationErrors.Aggregate((workingSentence, next) => next + Environment.NewLine + workingSentence);
                ackMessage = HL7AckMessage.BuildAckMessage(message.Message, AckCodes.AA, errorString);
                HL7MessageLog.InsertAckMessageControlId(message.MessageControlID, ackMessage.GetMessageControlID(), MessageStatus.Error, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                HL7MessageLog.UpdateMessageStatus(MessageStatus.Error, message.MessageControlID, errorString, 0, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                return ackMessage;
            }
            
            // Validate the test panel name is an acceptable value to VBECS
            BloodTestPanelName testPanel = 0; // zero is not valid
            try
            {
                testPanel = TestPanelNameToTestPanelEnum(message.Obr.TestName);
            }
            catch (Exception exception)
            {
                validationErrors.Add(string.Format("Invalid Test Name: [{0}] Exception: {1}.", message.Obr.TestName, exception.Message));
            }
            if (validationErrors.Count == 0)
                validationErrors = PendingResultsController.ProcessTestResults(message, testPanel);

            //If validation Errors exist add to the error string passed back to the AP in the AAcknowledgement. 
            if (validationErrors.Count > 0)
            {
                // Count > 0 guarantees Aggregate has at least one element here.
                String errorString = validationErrors.Aggregate((workingSentence, next) => next + Environment.NewLine + workingSentence);
                
                ackMessage = HL7AckMessage.BuildAckMessage(message.Message, AckCodes.AE, errorString);
                HL7MessageLog.InsertAckMessageControlId(message.MessageControlID, ackMessage.GetMessageControlID(), MessageStatus.Error, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                HL7MessageLog.UpdateMessageStatus(MessageStatus.Error, message.MessageControlID, errorString, 0, intParms.InterfaceName, UpdateFunction.HL7AIParser);
            }
            else
            {
                // With no validation errors, the results are accepted with an empty error text and
                // the status is Success.
                ackMessage = HL7AckMessage.BuildAckMessage(message.Message, AckCodes.AA, String.Empty);
                HL7MessageLog.InsertAckMessageControlId(message.MessageControlID, ackMessage.GetMessageControlID(), MessageStatus.Success, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                HL7MessageLog.UpdateMessageStatus(MessageStatus.Success, message.MessageControlID, String.Empty, 0, intParms.InterfaceName, UpdateFunction.HL7AIParser);
            }
            return ackMessage;
        }

        /*Inserts & Updates the message log with the message status for each message we receive.*/
        /// <summary>
        /// Insert or update a message in the VBECS_Messaging database.
        /// </summary>
        /// <param name="incomingMessage"></param>
        /// <param name="ackMessage"></param>
        /// <param name="status"></param>
        /// <param name="intParms"></param>
        /// <param name="errorText"></param>
        private static void InsertUpdateMessageLog(string incomingMessage, HL7ProtocolMessage ackMessage,
                                               MessageStatus status, HL7Interface intParms, string errorText)
        {
            DataRow messageData = HL7MessageLog.GetMessageDataForMessageLogInsert(incomingMessage, status, intParms, UpdateFunction.HL7AIParser);
            HL7MessageLog.InsertMessageLog(messageData);
            // With a null acknowledgment, only the log row is inserted. No acknowledgment ID is
            // linked and the status is not updated.
            if (ackMessage != null)
            {
                // The incoming control ID is read from the raw string, because the parsed message
                // may not exist when this runs.
                HL7MessageLog.InsertAckMessageControlId(HL7Utility.GetMessageControlID(incomingMessage), ackMessage.GetMessageControlID(), status, intParms.InterfaceName, UpdateFunction.HL7AIParser);
                HL7MessageLog.UpdateMessageStatus(status, HL7Utility.GetMessageControlID(incomingMessage), errorText, 0, intParms.InterfaceName, UpdateFunction.HL7AIParser);
            }
        }
        #endregion // Private Methods
    }
}
