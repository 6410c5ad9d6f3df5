using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
using Common = renrelio.vbecs.Common;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7.OpenLibrary;

namespace renrelio.vbecs.DAL.HL7AL
{
    /// <summary>
    /// Builds BPS~O29 blood product dispense messages and queues them in the message log. Callers
    /// can get either the insert data for their own transaction or an immediate insert.
    /// </summary>
    public sealed class VbecsBpsMessage
    {
        #region Private Constants

        const string CARRIAGE_RETURN = "\r";

        const string MESSAGE_TYPE = "BPS~O29";

        // Error message for cannot insert message into the MessageLog table.
        const string ERROR_SAVING_HL7 = "ERROR ENCOUNTERED PROCESSING REQUEST\n\n\n " +
            "The code location and error description are as follows:" +
            " HL7AL.VbecsBpsMessage.ConstructAndSendMessage():" +
            " Unable to save new HL7 message in the MessageLog table.";

        // Error message for problem retrieving required data from the VBECS database.
        const string ERROR_RETRIEVING_VBECS_DATA = "ERROR ENCOUNTERED PROCESSING REQUEST\n\n\n " +
            "The code location and error description are as follows:" +
            " HL7AL.VbecsBpsMessage.ConstructAndSendMessage():" +
            " Unable to retrieve blood unit and patient data from the database.";

        // This is sent in OBX.5 when performing an electronic cross match...
        const string ECM = "Compatible - Electronically Crossmatched";

        #endregion

        #region Private Fields
        // The time of the last message built: a message built within the same clock tick takes
        // a later time, so that its control id differs.
        private static DateTime _lastMessageTime;
        private static readonly object _messageTimeLock = new object();

        /// <summary>
        /// Data type for data returned from the vbDataAccess Layer
        /// </summary>
        sealed class VbecsBpsMessageData
        {
            #region Private Members
            /// <summary>
            /// Holds every value a BPS message needs, already converted to strings in HL7 form.
            /// Dates are pre-formatted and names are stored as separate components.
            /// </summary>
            string _patientGuid;
            string _patientSsn;
            string _vistaPatientId;
            string _patientIcn;
            string _patientLastName;
            string _patientFirstName;
            string _patientMiddleName;
            string _patientDob;
            string _patientSexCode;
            string _patientABO;
            string _patientRh;
            string _antibodyScreenResult;
            string _bloodUnitGuid;
            string _divisionCode;
            string _eyeReadableUnitId;
            string _componentClassId;
            string _componentClassName;
            string _unitProductCode;
            string _unitExpirationDate;
            string _unitAboRh;
            string _treatingSpecialtyCode;
            string _requiredUnitQuantity;
            string _cprsOrderNumber;
            string _orderingProviderId;
            string _orderingProviderLastName;
            string _orderingProviderFirstName;
            string _orderingProviderMiddleInitial;
            string _crossmatchResult;
            string _patientTransfusionRequirements;
            string _issueToLocationName;
            #endregion

            #region Internal Properties
            internal string AntibodyScreenResult
            {
                get { return _antibodyScreenResult; }
                set { _antibodyScreenResult = value; }
            }
            internal string BloodUnitGuid
            {
                get { return _bloodUnitGuid; }
                set { _bloodUnitGuid = value; }
            }
            internal string ComponentClassId
            {
                get { return _componentClassId; }
                set { _componentClassId = value; }
            }
            internal string ComponentClassName
            {
                get { return _componentClassName; }
                set { _componentClassName = value; }
            }
            internal string CprsOrderNumber
            {
                get { return _cprsOrderNumber; }
                set { _cprsOrderNumber = value; }
            }
            internal string DivisionCode
            {
                get { return _divisionCode; }
                set { _divisionCode = value; }
            }
            internal string CrossmatchResult
            {
                get { return _crossmatchResult; }
                set { _crossmatchResult = value; }
            }
            internal string EyeReadableUnitId
            {
                get { return _eyeReadableUnitId; }
                set { _eyeReadableUnitId = value; }
            }
            internal string IssueToLocationName
            {
                get { return _issueToLocationName; }
                set { _issueToLocationName = value; }
            }
            internal string OrderingProviderFirstName
            {
                get { return _orderingProviderFirstName; }
                set { _orderingProviderFirstName = value; }
            }
            internal string OrderingProviderId
            {
                get { return _orderingProviderId; }
                set { _orderingProviderId = value; }
            }
            internal string OrderingProviderLastName
            {
                get { return _orderingProviderLastName; }
                set { _orderingProviderLastName = value; }
            }
            internal string OrderingProviderMiddleInitial
            {
                get { return _orderingProviderMiddleInitial; }
                set { _orderingProviderMiddleInitial = value; }
            }
            internal string PatientABO
            {
                get { return _patientABO; }
                set { _patientABO = value; }
            }
            internal string PatientDob
            {
                get { return _patientDob; }
                set { _patientDob = value; }
            }
            internal string PatientFirstName
            {
                get { return _patientFirstName; }
                set { _patientFirstName = value; }
            }
            internal string PatientGuid
            {
                get { return _patientGuid; }
                set { _patientGuid = value; }
            }
            internal string PatientIcn
            {
                get { return _patientIcn; }
                set { _patientIcn = value; }
            }
            internal string PatientLastName
            {
                get { return _patientLastName; }
                set { _patientLastName = value; }
            }
            internal string PatientMiddleName
            {
                get { return _patientMiddleName; }
                set { _patientMiddleName = value; }
            }
            internal string PatientRh
            {
                get { return _patientRh; }
                set { _patientRh = value; }
            }
            internal string PatientSexCode
            {
                get { return _patientSexCode; }
                set { _patientSexCode = value; }
            }
            internal string PatientSsn
            {
                get { return _patientSsn; }
                set { _patientSsn = value; }
            }
            internal string PatientTransfusionRequirements
            {
                get { return _patientTransfusionRequirements; }
                set { _patientTransfusionRequirements = value; }
            }
            internal string RequiredUnitQuantity
            {
                get { return _requiredUnitQuantity; }
                set { _requiredUnitQuantity = value; }
            }
            internal string TreatingSpecialtyCode
            {
                get { return _treatingSpecialtyCode; }
                set { _treatingSpecialtyCode = value; }
            }
            internal string UnitAboRh
            {
                get { return _unitAboRh; }
                set { _unitAboRh = value; }
            }
            internal string UnitExpirationDate
            {
                get { return _unitExpirationDate; }
                set { _unitExpirationDate = value; }
            }
            internal string UnitProductCode
            {
                get { return _unitProductCode; }
                set { _unitProductCode = value; }
            }
            internal string VistaPatientId
            {
                get { return _vistaPatientId; }
                set { _vistaPatientId = value; }
            }
            #endregion
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// This method checks the InterfaceControl for an inactive HL7 interface and when one is found it 
        /// builds and sends a BPS message for all not released units that have been issued or are suitable.
        /// This method should only be called at interface activation.
        /// </summary>
        /// <returns>The number of BPS messages constructed and placed on the message log to be transmitted.</returns>
        public static int BceCotsInterfaceActivationUpdate()
        {
            // The count is incremented as each message is built, before the transaction runs. If
            // the transaction throws, this value is never returned.
            int messagesConstructed = 0;

            // Only proceed when the BCE_COTS interface is flagged inactive.
            if (InterfaceControl.GetInterfaceActiveIndicator(Common.InterfaceName.BCE_COTS) ==
                Common.InterfaceActiveStatus.INACTIVE)
            {
                // Now get all the blood units that need a message based on their
                // current status and if they have a transfusion request.
                DataSet bloodUnitsSet = StoredProcedure.GetData(
                    "dbo.spGetBloodUnitAndPatientGuids");
                // Work continues only when the procedure returns exactly one table with at least
                // one row. In every other case nothing is queued and the method returns 0.
                if (bloodUnitsSet != null && bloodUnitsSet.Tables != null &&
                    bloodUnitsSet.Tables.Count == 1 && bloodUnitsSet.Tables[0].Rows != null &&
                    bloodUnitsSet.Tables[0].Rows.Count > 0)
                {
                    // Initialize array lists used to send messages in a transaction.
                    // Each message has exactly one stored procedure: spHL7InsertMessageLog

                    // Counter for tables with data.
                    int rowCount = bloodUnitsSet.Tables[0].Rows.Count;

                    // Capacity is rowCount.
                    ArrayList sps = new ArrayList(rowCount);

                    // Capacity is rowCount.
                    ArrayList parameters = new ArrayList(rowCount);

                    // Create single HL7Interface instance.
                    HL7Interface bceInterface = new HL7Interface(
                        Common.InterfaceName.BCE_COTS.ToString());

                    // Loop through all the blood units.
                    for (int i = 0; i < rowCount; i++)
                    {
                        DataRow row = bloodUnitsSet.Tables[0].Rows[i];

                        // These casts throw if a column is DBNull, so every row must carry all
                        // three GUIDs. A single bad row stops the whole batch before the
                        // transaction runs.
                        Guid bloodUnitGuid = ((Guid)row["BloodUnitGuid"]);
                        Guid patientGuid = ((Guid)row["PatientGuid"]);
                        Guid orderedComponentGuid = ((Guid)row["OrderedComponentGuid"]);
                        string issueToLocationName = row["IssueToLocationName"].ToString();
                        Common.HL7BPDispenseStatus dispenseStatus = Common.HL7BPDispenseStatus.RELEASED;

                        // The cast to string throws if UnitStatusCode is DBNull.
                        switch ((string)row["UnitStatusCode"])
                        {
                            case "S":
                            case "C":
                                // Units in a suitable or crossmatched status have 
                                // a dispense status of 2 or unit suitable.
                                dispenseStatus = Common.HL7BPDispenseStatus.UNITSUITABLE;
                                break;
                            case "I":
                                // Units in an issued status have a dispense status of 
                                // 0 or issued.
                                dispenseStatus = Common.HL7BPDispenseStatus.ISSUED;
                                break;
                        }

                        // Don't send a message for released units.
                        if (dispenseStatus != Common.HL7BPDispenseStatus.RELEASED)
                        {
                            // Need to add the sp call for inserting a new message into the MessageLog!
                            sps.Add("dbo.spHL7InsertMessageLog");

                            // Add information to array list for transaction.
                            // Construct parameters for SQL procedure calls.
                            parameters.Add(ConstructMessage(bceInterface, bloodUnitGuid, patientGuid,
                                orderedComponentGuid, issueToLocationName, dispenseStatus, false));

                            // Track the messages being constructed.
                            messagesConstructed++;
                        }
                    }

                    // Execute the transaction.
                    if (sps.Count > 0 && parameters.Count > 0)
                    {
                        (new StoredProcedure()).TransactionalGetValue(sps, parameters);
                    }
                }
            }

            // Return the number of messages constructed and sent.
            return messagesConstructed;
        }

        /// <summary>
        /// This method builds a BPS~O29 message.
        /// </summary>
        /// <param name="bloodUnitGuid">Guid of the Vbecs blood unit.</param>
        /// <param name="patientGuid">Guid of the Vbecs patient.</param>
        /// <param name="orderedComponentGuid">Guid of the ordered component to be released.</param>
        /// <param name="issueToLocationName">Patient location blood unit is issued to(may be empty).</param>
        /// <param name="dispenseStatus">Is unit released, not released, or being issued?</param>
        /// <param name="electronicCrossmatch">Should message indicate a successful EC was completed?</param>
        /// <returns>Data table containing variables required for message log insert stored procedure.</returns>
        public static DataTable ConstructMessage(Guid bloodUnitGuid,
            Guid patientGuid,
            Guid orderedComponentGuid,
            string issueToLocationName,
            Common.HL7BPDispenseStatus dispenseStatus,
            bool electronicCrossmatch)
        {
            #region Validation
            // Both GUID failures are collected so that a single ArgumentException reports all of
            // them. An empty orderedComponentGuid is not checked and is passed on to the data
            // procedure.
            string failedParameters = String.Empty;

            // Check that there are GUID parameters...
            if (bloodUnitGuid == Guid.Empty)
                failedParameters = "bloodUnitGuid is not valid";

            if (patientGuid == Guid.Empty)
                failedParameters =
                    ((failedParameters != String.Empty)
                         ? failedParameters += " and patientGuid is not valid"
                         : "patientGuid is not valid");

            // If one of the parameters failed validation,
            // throw an argument exception.
            if (failedParameters != String.Empty)
                throw new System.ArgumentException(failedParameters);
            #endregion

            // If HL7 interface is active, construct an HL7 BPS~O29 message and 
            // return the table required to insert it into the MessageLog table.
            if (InterfaceControl.GetInterfaceActiveIndicator(Common.InterfaceName.BCE_COTS) ==
                Common.InterfaceActiveStatus.ACTIVE)
            {
                // Construct the HL7 BPS~O29 message...
                HL7Interface bceInterface = new HL7Interface(
                    Common.InterfaceName.BCE_COTS.ToString());
                // This may throw HL7Exception when the unit, patient or order data cannot be
                // loaded.
                string bpsMessage = ConstructHL7BpsMessage(bceInterface, bloodUnitGuid,
                    patientGuid, orderedComponentGuid, issueToLocationName, dispenseStatus,
                    electronicCrossmatch);

                // Insert the message into the HL7MessageLog...
                return HL7MessageLog.GetMessageDataForMessageLogInsert(
                    bpsMessage, Common.MessageStatus.Pending, bceInterface, Common.UpdateFunction.ADDUPDATE);
            }

            // Return an empty data table if interface is not active.
            return new DataTable();

        }

        /// <summary>
        /// This method builds and sends a BPS~O29 message.
        /// </summary>
        public static void ConstructAndSendMessage(Guid bloodUnitGuid,
            Guid patientGuid,
            Guid orderedComponentGuid,
            string issueToLocationName,
            Common.HL7BPDispenseStatus dispenseStatus)
        {
            #region Validation
            // The validation matches the public ConstructMessage, so both entry points reject the
            // same input.
            string failedParameters = String.Empty;

            // Check that there are GUID parameters...
            if (bloodUnitGuid == Guid.Empty)
                failedParameters = "bloodUnitGuid is not valid";

            if (patientGuid == Guid.Empty)
                failedParameters =
                    ((failedParameters != String.Empty)
                         ? failedParameters += " and patientGuid is not valid"
                         : "patientGuid is not valid");

            // If one of the parameters failed validation,
            // throw an argument exception.
            if (failedParameters != String.Empty)
                throw new System.ArgumentException(failedParameters);
            #endregion

            // If HL7 interface is active, construct an HL7 BPS~O29 message 
            // and place it on the message log for transmission.
            if (InterfaceControl.GetInterfaceActiveIndicator(Common.InterfaceName.BCE_COTS) ==
                Common.InterfaceActiveStatus.ACTIVE)
            {
                // Construct the HL7 BPS~O29 message...
                HL7Interface bceInterface = new HL7Interface(
                    Common.InterfaceName.BCE_COTS.ToString());
                // Electronic crossmatch is always false on this path, so the OBX crossmatch
                // segment can only carry a stored crossmatch result.
                string bpsMessage = ConstructHL7BpsMessage(bceInterface, bloodUnitGuid,
                    patientGuid, orderedComponentGuid, issueToLocationName, dispenseStatus,
                    false);

                // Insert the message into the HL7MessageLog...
                if (
                    HL7MessageLog.InsertMessageLog(HL7MessageLog.GetMessageDataForMessageLogInsert(
                        bpsMessage,
                        Common.MessageStatus.Pending,
                        bceInterface,
                        Common.UpdateFunction.ADDUPDATE)) != 0)
                {
                    // Any nonzero return from InsertMessageLog is treated as a failed insert, and
                    // no message is considered queued.
                    throw new HL7Exception(ERROR_SAVING_HL7);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This overload takes an HL7Interface the caller already holds, so a batch can build many
        /// messages from one instance. It does not check the interface status itself.
        /// </summary>
        private static DataTable ConstructMessage(HL7Interface bceInterface, Guid bloodUnitGuid, Guid patientGuid,
            Guid orderedComponentGuid, string issueToLocationName, Common.HL7BPDispenseStatus dispenseStatus, bool electronicCrossmatch)
        {
            #region Validation
            // A null interface is reported together with any GUID failures in one
            // ArgumentException.
            string failedParameters = String.Empty;

            // Check that there are valid objects...
            if (bceInterface == null)
                failedParameters = "bceInterface is not valid";

            // Check that there are GUID parameters...
            if (bloodUnitGuid == Guid.Empty)
                failedParameters =
                    ((failedParameters != String.Empty)
                         ? failedParameters += " and bloodUnitGuid is not valid"
                         : "bloodUnitGuid is not valid");

            if (patientGuid == Guid.Empty)
                failedParameters =
                    ((failedParameters != String.Empty)
                         ? failedParameters += " and patientGuid is not valid"
                         : "patientGuid is not valid");

            // If one of the parameters failed validation,
            // throw an argument exception.
            if (failedParameters != String.Empty)
                throw new System.ArgumentException(failedParameters);
            #endregion

            // Build the HL7 BPS~O29 message and return it in a data 
            // table containing the MessageData.
            // Construct the HL7 BPS~O29 message...
            string bpsMessage = ConstructHL7BpsMessage(bceInterface, bloodUnitGuid, patientGuid,
                orderedComponentGuid, issueToLocationName, dispenseStatus, electronicCrossmatch);

            // Insert the message into the HL7MessageLog...
            return HL7MessageLog.GetMessageDataForMessageLogInsert(
                bpsMessage,
                Common.MessageStatus.Pending,
                bceInterface,
                Common.UpdateFunction.ADDUPDATE);
        }

        /// <summary>
        /// This method builds a BPS~O29 HL7 message for the BCE and returns it
        /// as a string.
        /// </summary>
        /// <param name="bceInterface">Interface instance for constructing the message.</param>
        /// <param name="bloodUnitGuid">Guid of the blood unit to be released in the outbound message.</param>
        /// <param name="patientGuid">Guid of the patient the blood unit is assigned to.</param>
        /// <param name="orderedComponentGuid">Guid of the component ordered that is being fulfilled.</param>
        /// <param name="electronicCrossmatch">Should message indicate a successful EC was completed?</param>
        /// <returns>Complete HL7 BPS message as a string.</returns>
        private static string ConstructHL7BpsMessage(HL7Interface bceInterface, Guid bloodUnitGuid, Guid patientGuid,
            Guid orderedComponentGuid, string issueToLocationName, Common.HL7BPDispenseStatus dispenseStatus, bool electronicCrossmatch)
        {
            // The second encoding character of the interface is passed in as the separator between
            // transfusion requirements, so the requirement list follows whatever delimiters the
            // interface is configured with. If the encoding characters are changed, this list
            // changes with them.
            VbecsBpsMessageData vbecsBpsMessageData = GetBloodUnitAndPatientDataForBce(bloodUnitGuid, patientGuid,
                orderedComponentGuid, issueToLocationName, bceInterface.EncodingCharacters[1]);

            // The caller's issue location always replaces whatever the data lookup may have set,
            // so the value written to BPX is the one passed in, even when it is empty.
            vbecsBpsMessageData.IssueToLocationName = issueToLocationName;

            // Current Patient Location
            PatientLocation patientLocation = PatientLocation.GetCurrentPatientLocation(patientGuid);

            // Get the time for the message and the message control id.  Milliseconds
            // must be truncated.
            DateTime messageTime;
            lock (_messageTimeLock)
            {
                // The control id counts milliseconds, so each message is at least one later than
                // the one before.
                messageTime = new DateTime(Math.Max(System.DateTime.Now.Ticks, _lastMessageTime.Ticks + TimeSpan.TicksPerMillisecond), DateTimeKind.Local);
                _lastMessageTime = messageTime;
            }
            // The zzz specifier writes the UTC offset with a colon, such as "-05:00"; removing
            // every colon turns it into "-0500" and leaves a plain digit string of the form
            // yyyyMMddHHmmss followed by the signed offset. The same value goes into MSH and BPX,
            // so both segments carry the identical time.
            string hl7MessageTime = messageTime.ToString("yyyyMMddHHmmsszzz").Replace(":", "");
            // BuildMshSegment prefixes it with "VBECS", which makes the 20 characters of the
            // message control id field. It is taken from the same DateTime as the message time,
            // so the two always agree.
            string messageControlId = messageTime.ToString("yMMddHHmmssfff");

            // Build the HL7 BPS~O29 message...
            StringBuilder msg = new StringBuilder();

            // Construct and add the individual segments to the message.
            msg.Append(BuildMshSegment(bceInterface, messageControlId, hl7MessageTime));
            msg.Append(BuildPidSegment(bceInterface, vbecsBpsMessageData));
            msg.Append(BuildPv1Segment(bceInterface, vbecsBpsMessageData, patientLocation));
            msg.Append(BuildOrcSegment(bceInterface, vbecsBpsMessageData));
            msg.Append(BuildBpoSegment(bceInterface, vbecsBpsMessageData));
            msg.Append(BuildBpxSegment(bceInterface, vbecsBpsMessageData, dispenseStatus, hl7MessageTime));
            msg.Append(BuildObxSegments(bceInterface, vbecsBpsMessageData, electronicCrossmatch));
            return msg.ToString();
        }

        /// <summary>
        /// Gets all the required blood unit and patient data from the database and returns it in a 
        /// VbecsBpsMessageData instance.  An HL7Exception is thrown if the required data 
        /// could not be retrieved.  
        /// </summary>
        /// <param name="bloodUnitGuid">Guid for the blood unit.</param>
        /// <param name="patientGuid">Guid for the patient.</param>
        /// <param name="orderedComponentGuid">Guid for the ordered component.</param>
        private static VbecsBpsMessageData GetBloodUnitAndPatientDataForBce(Guid bloodUnitGuid,
            Guid patientGuid, Guid orderedComponentGuid, string issueToLocation,
            char transfusionRequirementsSeparator)
        {
            // Returned data
            VbecsBpsMessageData vbecsBpsMessageData = null;

            // Get the parameters for the stored procedure call
            SqlParameter[] spParams = new SqlParameter[3] {
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier),
		    	new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier),
		    	new SqlParameter("@orderedcomponentguid", SqlDbType.UniqueIdentifier)
            };
            spParams[0].Value = patientGuid;
            spParams[1].Value = bloodUnitGuid;
            spParams[2].Value = orderedComponentGuid;

            // Create and populate a dataset with pat and blood unit data
            DataSet spReturnedDataset = StoredProcedure.GetData("dbo.spGetBloodUnitAndPatientData", spParams);

            // Process the dataset contents
            if (spReturnedDataset != null && spReturnedDataset.Tables != null)
            {
                // This block needs exactly four result tables and exactly one patient row. Any
                // other shape throws HL7Exception instead of building a partial message. Tables 1
                // and 2 are then read at row 0.
                if (spReturnedDataset.Tables.Count == 4 && spReturnedDataset.Tables[0].Rows != null &&
                spReturnedDataset.Tables[0].Rows.Count == 1)
                {
                    string transfusionRequirements = string.Empty;
                    // A null fourth table is treated the same as a table with no rows, and then
                    // the requirements stay an empty string.
                    int transfusionRequirementCount = spReturnedDataset.Tables[3] != null ? spReturnedDataset.Tables[3].Rows.Count : 0;
                    if (transfusionRequirementCount > 0)
                    {
                        DataTable transfusionRequirementsDataTable = spReturnedDataset.Tables[3];
                        StringBuilder transfusionRequirementsSb = new StringBuilder();
                        ArrayList found = new ArrayList();
                        // protect against multiple rows having the same transfusion requirement...
                        // just give each distinct transfusion requirement text once
                        for (int i = 0; i < transfusionRequirementCount; ++i)
                        {
                            string thisTransfusionRequirement = Convert.ToString(transfusionRequirementsDataTable.Rows[i]["PatientTransfusionRequirement"]).Trim();
                            // Duplicates are dropped after Trim, and the comparison is
                            // case-sensitive. So "Irradiated " and "Irradiated" count as one
                            // entry, but "irradiated" counts as a separate one. The first-seen
                            // order is kept.
                            if (!found.Contains(thisTransfusionRequirement))
                            {
                                transfusionRequirementsSb.Append(thisTransfusionRequirement);
                                transfusionRequirementsSb.Append(transfusionRequirementsSeparator);
                                found.Add(thisTransfusionRequirement);
                            }
                        }
                        // Each requirement is appended with a trailing separator, so the last
                        // character is always one extra separator. For example, rows "A", "B", "A"
                        // with separator '~' build "A~B~", and removing the final character gives
                        // "A~B". The length check keeps Remove from running on an empty builder.
                        int length = transfusionRequirementsSb.Length;
                        if (length > 0)
                            transfusionRequirementsSb.Remove(length - 1, 1);
                        transfusionRequirements = transfusionRequirementsSb.ToString();
                    }

                    // this single value for these data elements is actually 
                    // required since the inner join to the table that these 
                    // tables are derived from is required
                    vbecsBpsMessageData = new VbecsBpsMessageData();
                    vbecsBpsMessageData.PatientSsn = spReturnedDataset.Tables[0].Rows[0]["PatientSsn"].ToString();
                    vbecsBpsMessageData.VistaPatientId = spReturnedDataset.Tables[0].Rows[0]["VistaPatientId"].ToString();
                    vbecsBpsMessageData.PatientIcn = spReturnedDataset.Tables[0].Rows[0]["PatientIcn"].ToString();
                    vbecsBpsMessageData.PatientLastName = spReturnedDataset.Tables[0].Rows[0]["PatientLastName"].ToString();
                    vbecsBpsMessageData.PatientFirstName = spReturnedDataset.Tables[0].Rows[0]["PatientFirstName"].ToString();
                    vbecsBpsMessageData.PatientMiddleName = spReturnedDataset.Tables[0].Rows[0]["PatientMiddleName"].ToString();
                    // A null date of birth becomes an empty PID field instead of throwing. When a
                    // date is present, it is converted with the shared HL7 date formatter.
                    vbecsBpsMessageData.PatientDob = (!spReturnedDataset.Tables[0].Rows[0].IsNull("PatientDob") ?
                        Common.HL7DateFormat.ConvertDateTimeToHL7((DateTime)spReturnedDataset.Tables[0].Rows[0]["PatientDob"]) : string.Empty);
                    vbecsBpsMessageData.PatientSexCode = (!spReturnedDataset.Tables[0].Rows[0].IsNull("PatientSexCode") ?
                        spReturnedDataset.Tables[0].Rows[0]["PatientSexCode"].ToString() : string.Empty);
                    vbecsBpsMessageData.PatientABO = spReturnedDataset.Tables[0].Rows[0]["PatientABO"].ToString();
                    // The Rh value is upper-cased before it is sent in the Rh OBX segment.
                    vbecsBpsMessageData.PatientRh = spReturnedDataset.Tables[0].Rows[0]["PatientRh"].ToString().ToUpper();
                    // A DBNull result becomes an empty string through ToString. An empty string
                    // means the antibody screen OBX segment is left out.
                    vbecsBpsMessageData.AntibodyScreenResult = spReturnedDataset.Tables[0].Rows[0]["TestResultText"].ToString();
                    vbecsBpsMessageData.BloodUnitGuid = bloodUnitGuid.ToString();
                    vbecsBpsMessageData.DivisionCode = spReturnedDataset.Tables[1].Rows[0]["DivisionCode"].ToString();
                    vbecsBpsMessageData.EyeReadableUnitId = spReturnedDataset.Tables[1].Rows[0]["EyeReadableUnitId"].ToString();
                    vbecsBpsMessageData.ComponentClassId = spReturnedDataset.Tables[1].Rows[0]["ComponentClassId"].ToString();
                    vbecsBpsMessageData.ComponentClassName = spReturnedDataset.Tables[1].Rows[0]["ComponentClassName"].ToString();
                    // The product code and the unit ABO/Rh are trimmed, which removes any padding
                    // from fixed-width columns before the values go into BPX.
                    vbecsBpsMessageData.UnitProductCode = spReturnedDataset.Tables[1].Rows[0]["UnitProductCode"].ToString().Trim();
                    // The expiration date uses the same digit format and colon stripping as the
                    // message time. A null value here makes the DateTime cast throw.
                    vbecsBpsMessageData.UnitExpirationDate = ((DateTime)spReturnedDataset.Tables[1].Rows[0]["UnitExpirationDate"]).ToString("yyyyMMddHHmmsszzz").Replace(":", "");
                    vbecsBpsMessageData.UnitAboRh = spReturnedDataset.Tables[1].Rows[0]["UnitAboRh"].ToString().Trim();
                    vbecsBpsMessageData.TreatingSpecialtyCode = spReturnedDataset.Tables[2].Rows[0]["TreatingSpecialtyCode"].ToString();
                    vbecsBpsMessageData.RequiredUnitQuantity = spReturnedDataset.Tables[2].Rows[0]["RequiredUnitQuantity"].ToString();
                    vbecsBpsMessageData.CprsOrderNumber = spReturnedDataset.Tables[2].Rows[0]["CprsOrderNumber"].ToString();
                    vbecsBpsMessageData.OrderingProviderId = spReturnedDataset.Tables[2].Rows[0]["OrderingProviderId"].ToString();
                    vbecsBpsMessageData.OrderingProviderLastName = spReturnedDataset.Tables[2].Rows[0]["OrderingProviderLastName"].ToString();
                    vbecsBpsMessageData.OrderingProviderFirstName = spReturnedDataset.Tables[2].Rows[0]["OrderingProviderFirstName"].ToString();
                    vbecsBpsMessageData.OrderingProviderMiddleInitial = spReturnedDataset.Tables[2].Rows[0]["OrderingProviderMiddleInitial"].ToString();
                    // An empty crossmatch result leaves out the crossmatch OBX segment, unless the
                    // electronic crossmatch flag is set.
                    vbecsBpsMessageData.CrossmatchResult = spReturnedDataset.Tables[2].Rows[0]["CrossmatchResultText"].ToString();
                    vbecsBpsMessageData.PatientTransfusionRequirements = transfusionRequirements;
                }
                else
                {
                    throw new HL7Exception(ERROR_RETRIEVING_VBECS_DATA);
                }
            }
            else
            {
                throw new HL7Exception(ERROR_RETRIEVING_VBECS_DATA);
            }

            // Return the result
            return vbecsBpsMessageData;
        }

        /// <summary>
        /// Creates and returns the MSH segment, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildMshSegment(HL7Interface bceInterface, string messageControlId, string messageTime)
        {
            StringBuilder mshSegment = new StringBuilder();
            mshSegment.Append("MSH");
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.EncodingCharacters);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.VbecsApplicationId.Trim());
            mshSegment.Append(bceInterface.FieldSeparator);
            // A null facility id becomes an empty field, so the number of separators and the field
            // positions that follow stay fixed.
            mshSegment.Append(null == bceInterface.VbecsFacilityId ? "" : bceInterface.VbecsFacilityId.Trim());
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.InterfaceApplicationId.Trim());
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(null == bceInterface.InterfaceFacilityId ? "" : bceInterface.InterfaceFacilityId.Trim());
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(messageTime);
            // Two separators in a row leave MSH-8 empty, which keeps the message type in MSH-9.
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(MESSAGE_TYPE);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append("VBECS" + messageControlId);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.ProcessingId);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.VersionId.Trim());
            // The three separators leave MSH-13 and MSH-14 empty, so the two "AL" values fall into
            // MSH-15 and MSH-16.
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append("AL");
            mshSegment.Append(bceInterface.FieldSeparator);
            mshSegment.Append("AL");
            mshSegment.Append(CARRIAGE_RETURN);

            return mshSegment.ToString();
        }

        /// <summary>
        /// Creates and returns the PID segment, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildPidSegment(HL7Interface bceInterface,
            VbecsBpsMessageData vbecsBpsMessageData)
        {
            // Construct the PID portion of the message...
            StringBuilder pidSegment = new StringBuilder();
            pidSegment.Append("PID");
            pidSegment.Append(bceInterface.FieldSeparator);
            // The empty PID-2 places the ICN in PID-3 and the VistA id in PID-4. Every separator
            // shifts a field position, so none can be dropped.
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(vbecsBpsMessageData.PatientIcn);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(vbecsBpsMessageData.VistaPatientId);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(vbecsBpsMessageData.PatientLastName);
            // The first encoding character splits the name into last, first and middle components
            // within a single field.
            pidSegment.Append(bceInterface.EncodingCharacters[0]);
            pidSegment.Append(vbecsBpsMessageData.PatientFirstName);
            pidSegment.Append(bceInterface.EncodingCharacters[0]);
            pidSegment.Append(vbecsBpsMessageData.PatientMiddleName);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(vbecsBpsMessageData.PatientDob);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(vbecsBpsMessageData.PatientSexCode);
            pidSegment.Append(bceInterface.FieldSeparator);
            // These empty fields keep the SSN at PID-19. Adding or removing one separator moves
            // the SSN into a different field.
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(bceInterface.FieldSeparator);
            pidSegment.Append(vbecsBpsMessageData.PatientSsn);
            pidSegment.Append(CARRIAGE_RETURN);

            return pidSegment.ToString();
        }

        /// <summary>
        /// Creates and returns the PV1 segment, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildPv1Segment(HL7Interface bceInterface,
            VbecsBpsMessageData vbecsBpsMessageData, PatientLocation patientLocation)
        {
            // Construct the PV1 portion of the message...
            StringBuilder pv1Segment = new StringBuilder();
            pv1Segment.Append("PV1");
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(bceInterface.FieldSeparator);
            // InPatientIndicator decides the patient class: "I" for inpatient, otherwise "O".
            pv1Segment.Append(patientLocation.InPatientIndicator ? "I" : "O");
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(patientLocation.Name);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(patientLocation.RoomBed);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            // The doubled component separator leaves an empty component between room/bed and the
            // location IEN.
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(patientLocation.Ien);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(bceInterface.EncodingCharacters[0]);
            pv1Segment.Append(patientLocation.DivisionCode);
            // The fourth encoding character joins the division code and name as subcomponents of a
            // single component.
            pv1Segment.Append(bceInterface.EncodingCharacters[3]);
            pv1Segment.Append(patientLocation.DivisionName);
            pv1Segment.Append(bceInterface.FieldSeparator);
            // These empty fields place the treating specialty code at its fixed PV1 position.
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(bceInterface.FieldSeparator);
            pv1Segment.Append(vbecsBpsMessageData.TreatingSpecialtyCode);
            pv1Segment.Append(CARRIAGE_RETURN);

            return pv1Segment.ToString();
        }

        /// <summary>
        /// Creates and returns the ORC segment, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildOrcSegment(HL7Interface bceInterface, VbecsBpsMessageData vbecsBpsMessageData)
        {
            // Construct the ORC portion of the message...
            StringBuilder orcSegment = new StringBuilder();
            orcSegment.Append("ORC");
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append("SC");
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(vbecsBpsMessageData.CprsOrderNumber);
            orcSegment.Append(bceInterface.EncodingCharacters[0]);
            // "OR" is written as the second component after the CPRS order number.
            orcSegment.Append("OR");
            orcSegment.Append(bceInterface.FieldSeparator);
            // These empty fields place the ordering provider at ORC-12.
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(vbecsBpsMessageData.OrderingProviderId);
            orcSegment.Append(bceInterface.EncodingCharacters[0]);
            orcSegment.Append(vbecsBpsMessageData.OrderingProviderLastName);
            orcSegment.Append(bceInterface.EncodingCharacters[0]);
            orcSegment.Append(vbecsBpsMessageData.OrderingProviderFirstName);
            orcSegment.Append(bceInterface.EncodingCharacters[0]);
            orcSegment.Append(vbecsBpsMessageData.OrderingProviderMiddleInitial);
            // The empty fields that follow place the division code at ORC-17.
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(bceInterface.FieldSeparator);
            orcSegment.Append(vbecsBpsMessageData.DivisionCode);
            orcSegment.Append(CARRIAGE_RETURN);

            return orcSegment.ToString();
        }

        /// <summary>
        /// Creates and returns the BPO segment, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildBpoSegment(HL7Interface bceInterface, VbecsBpsMessageData vbecsBpsMessageData)
        {
            // Construct the BPO portion of the message...
            StringBuilder bpsSegment = new StringBuilder();
            bpsSegment.Append("BPO");
            bpsSegment.Append(bceInterface.FieldSeparator);
            bpsSegment.Append("1");
            bpsSegment.Append(bceInterface.FieldSeparator);
            bpsSegment.Append(vbecsBpsMessageData.ComponentClassId);
            bpsSegment.Append(bceInterface.EncodingCharacters[0]);
            bpsSegment.Append(vbecsBpsMessageData.ComponentClassName);
            bpsSegment.Append(bceInterface.FieldSeparator);
            // The field starts with a component separator, so the first component stays empty and
            // the transfusion requirements fall into the second component.
            bpsSegment.Append(bceInterface.EncodingCharacters[0]);
            bpsSegment.Append(vbecsBpsMessageData.PatientTransfusionRequirements);
            bpsSegment.Append(bceInterface.FieldSeparator);
            bpsSegment.Append(vbecsBpsMessageData.RequiredUnitQuantity);
            bpsSegment.Append(CARRIAGE_RETURN);

            return bpsSegment.ToString();
        }

        /// <summary>
        /// Creates and returns the BPX segment, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildBpxSegment(HL7Interface bceInterface,
            VbecsBpsMessageData vbecsBpsMessageData, Common.HL7BPDispenseStatus dispenseStatus, string messageTime)
        {
            // Construct the BPX portion of the message...
            StringBuilder bpxSegment = new StringBuilder();
            bpxSegment.Append("BPX");
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append("1");
            bpxSegment.Append(bceInterface.FieldSeparator);
            // The dispense status enum is mapped to its HL7 string by the shared utility, not
            // written as the enum name.
            bpxSegment.Append(Common.Utility.GetHL7BPDispenseStatusStringFromEnum(dispenseStatus));
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append("P");
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(messageTime);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(vbecsBpsMessageData.EyeReadableUnitId);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(vbecsBpsMessageData.UnitProductCode);
            bpxSegment.Append(bceInterface.FieldSeparator);
            // These empty fields place the "ABORH" coded value at its fixed BPX position.
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append("ABORH");
            bpxSegment.Append(bceInterface.EncodingCharacters[0]);
            bpxSegment.Append(vbecsBpsMessageData.UnitAboRh);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(vbecsBpsMessageData.UnitExpirationDate);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(vbecsBpsMessageData.RequiredUnitQuantity);
            // The three separators leave fields empty before the unit GUID, which is sent as its
            // string form.
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(bceInterface.FieldSeparator);
            bpxSegment.Append(vbecsBpsMessageData.BloodUnitGuid);
            bpxSegment.Append(bceInterface.FieldSeparator);
            // The issue-to location is written only for ISSUED units. Suitable units get an empty
            // last field even when a location was passed in.
            bpxSegment.Append((dispenseStatus == Common.HL7BPDispenseStatus.ISSUED) ?
                vbecsBpsMessageData.IssueToLocationName : string.Empty);
            bpxSegment.Append(CARRIAGE_RETURN);

            return bpxSegment.ToString();
        }

        /// <summary>
        /// Creates and returns one or more OBX segments, uses the values in 
        /// the HL7Interface that is passed in.
        /// </summary>
        private static string BuildObxSegments(HL7Interface bceInterface,
            VbecsBpsMessageData vbecsBpsMessageData, bool electronicCrossmatch)
        {
            // Construct the OBX portion of the message...
            StringBuilder obxSegment = new StringBuilder();

            //If Crossmatch result or electronic cross match, then create OBX.
            if ((vbecsBpsMessageData.CrossmatchResult != string.Empty) ||
                (electronicCrossmatch == true))
            {
                obxSegment.Append("OBX");
                obxSegment.Append(bceInterface.FieldSeparator);
                // OBX-1 is left empty on every observation segment, so the segments carry no set
                // ID numbers.
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("CE");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("CMR");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                if (electronicCrossmatch == true)
                    obxSegment.Append(ECM);
                else
                    obxSegment.Append(vbecsBpsMessageData.CrossmatchResult);
                obxSegment.Append(CARRIAGE_RETURN);
            }

            // Create OBX segment for ABS, if one exists.
            if (vbecsBpsMessageData.AntibodyScreenResult != string.Empty)
            {
                obxSegment.Append("OBX");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("CE");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("ASR");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(vbecsBpsMessageData.AntibodyScreenResult);
                obxSegment.Append(CARRIAGE_RETURN);
            }

            // Create OBX segment for ABO, if one exists.
            if (vbecsBpsMessageData.PatientABO != string.Empty)
            {
                obxSegment.Append("OBX");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("CE");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("ABO");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(vbecsBpsMessageData.PatientABO);
                obxSegment.Append(CARRIAGE_RETURN);
            }

            // Create OBX segment for Rh, if one exists.
            if (vbecsBpsMessageData.PatientRh != string.Empty)
            {
                obxSegment.Append("OBX");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("CE");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append("Rh");
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(bceInterface.FieldSeparator);
                obxSegment.Append(vbecsBpsMessageData.PatientRh);
                obxSegment.Append(CARRIAGE_RETURN);
            }

            // This returns an empty string when no observation applies, and the message then ends
            // after BPX.
            return obxSegment.ToString();
        }

        #endregion
    }
}
