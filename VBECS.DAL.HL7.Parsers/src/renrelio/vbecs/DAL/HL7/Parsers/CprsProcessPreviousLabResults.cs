/*
 * Turns a previous-results message from CPRS into one stored patient lab result and answers with
 * an acknowledgement. ProcessPreviousResults accepts only order control code "PR". It takes the
 * order group number from ORC-4 and looks up the matching patient order. It then builds a one-row
 * table from the OBX fields and that order's keys, and saves it. The saved row count decides
 * whether the acknowledgement accepts or rejects the result.
 */
using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Parsers
{
    /// <summary>
    /// Holds a single message given at construction, so each instance processes one incoming
    /// message.
    /// </summary>
    public class CprsProcessPreviousLabResults
    {
        //********************************************************************
        // Properties and Member Variables
        //********************************************************************

        #region Fields (2)

        private HL7OmgMessage _message;

        // SQL Parameters - Params assigned in PatientResult stored projedure
        private const string LAST_UPDATE_USER_PARAMETER_VALUE = "CPRS";
        #endregion Fields

        #region Properties (1)

        private HL7OmgMessage Message
        {
            get { return _message; }

        }

        #endregion Properties

        //********************************************************************
        // Methods
        //********************************************************************

        /// <summary>
        /// Constructor
        /// </summary>
        public CprsProcessPreviousLabResults(HL7OmgMessage message)
        {
            // A null message fails here, before any processing method can be called.
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            _message = message;
        }

        /// <summary>
        /// Function to process OBX segment of incoming results message
        /// </summary>
        /// <returns>An HL7 formatted Ack message</returns>
        public HL7OrgMessage ProcessPreviousResults()
        {
            if (_message == null)
            {
                throw new ArgumentNullException("_message");
            }

            // Any other order control code raises an exception instead of returning an error
            // acknowledgement.
            if (_message.OrderControlCode != "PR")
            {
                throw new HL7Exception("Order Control Code must be 'PR' to call CprsProcessPreviousLabResults.ProcessPreviousResults");
            }

            // ORC-4 is split on the second delimiter character, and only its first component is
            // used as the order group number.
            String[] vistaOrderGroupNumberArray = HL7Utility.ParseGetStringArray(Message.ORC[4], Message.Delimiters[1].ToString());

            // When more than one order matches, only the first row is used for the patient, order
            // and division values.
            DataTable patientOrder = CprsOmgMessage.GetPatientOrderbyOrderGroupNumber(vistaOrderGroupNumberArray[0]);

            // With no matching order, nothing is saved and control falls through to the "Unable to
            // locate" error acknowledgement.
            if (patientOrder.Rows.Count > 0)
            {
                DataTable patientResultRow = new DataTable();
                DataRow newRow = null;

                patientResultRow.Columns.Add("PatientOrderGuid");
                patientResultRow.Columns.Add("PatientGuid");
                patientResultRow.Columns.Add("LabTestID");
                patientResultRow.Columns.Add("TestResult");
                patientResultRow.Columns.Add("ResultDateTime");
                patientResultRow.Columns.Add("LabTestNormalRange");
                patientResultRow.Columns.Add("LastUpdateUser");
                // This is the only column given a type; the others are added without one, so they
                // take the DataTable default of string.
                patientResultRow.Columns.Add("LastUpdateFunctionId", typeof(Int32));
                patientResultRow.Columns.Add("RecordStatusCode");
                patientResultRow.Columns.Add("DivisionCode");

                newRow = patientResultRow.NewRow();
                newRow["PatientOrderGuid"] = patientOrder.Rows[0]["PatientOrderGuid"];
                newRow["PatientGuid"] = patientOrder.Rows[0]["PatientGuid"];
                // OBX-3
                newRow["LabTestID"] = Message.UniversalServiceID[0];
                // OBX-5
                newRow["TestResult"] = HL7Utility.ConvertString(Message.OBX[5]);
                // OBX-7
                newRow["LabTestNormalRange"] = HL7Utility.ConvertString(Message.OBX[7]);

                // Defaults
                newRow["LastUpdateUser"] = LAST_UPDATE_USER_PARAMETER_VALUE;
                newRow["LastUpdateFunctionId"] = UpdateFunction.ReceiveCprsResults;
                newRow["RecordStatusCode"] = "H";
                newRow["DivisionCode"] = patientOrder.Rows[0]["DivisionCode"];
                //OBX-14
                String timestamp = HL7Utility.ConvertString(Message.OBX[14]);
                // Only the first 12 characters of OBX-14 are kept, so seconds are dropped (for
                // example "20240131142530" becomes "202401311425"); an empty value is stored as
                // no date, and one shorter than 12 characters is reported as an invalid date.
                if (timestamp != "")
                {
                    // An empty timestamp never reaches this block, because the else branch stores
                    // no date instead.
                    try
                    {
                        DateTime obxDateTime = HL7DateFormat.ConvertHL7DateTime(timestamp.Substring(0, 12));
                        newRow["ResultDateTime"] = obxDateTime;
                    }
                    catch (Exception)
                    {
                        // Any conversion failure, including Substring on a value shorter than 12
                        // characters, is rethrown with this fixed text, and the original exception
                        // is not passed on.
                        throw new HL7Exception("Missing or invalid result date.");
                    }
                }
                else
                {
                    newRow["ResultDateTime"] = DBNull.Value;
                }

                patientResultRow.Rows.Add(newRow);

                // The returned count alone picks the acknowledgement: any positive number accepts
                // the result, and zero rejects it.
                int affectedRows = CprsOmgMessage.UpdatePatientPreviousResults(patientResultRow);

                if (affectedRows > 0)
                {
                    // AckError builds the success acknowledgement too; the AckCodes value passed
                    // in is what marks it as an acceptance.
                    return CprsOrgMessage.AckError(Message, AckCodes.Accept, "Results Accepted");
                }
                else
                {
                    return CprsOrgMessage.AckError(Message, AckCodes.Error, "Results Not Accepted");
                }
            }

            return CprsOrgMessage.AckError(Message, AckCodes.Error, "Unable to locate CPRS order group number");
        }
    }
}
