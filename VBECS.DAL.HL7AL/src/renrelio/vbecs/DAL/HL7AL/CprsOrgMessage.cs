/*
 * Builds ORG^O20 acknowledgement messages that answer inbound OMG^O19 order messages from the CPRS
 * interface. AckError produces MSH and MSA segments carrying an error code and a one-line error
 * text, plus an error ORC when the original has ORC fields and its order control code is not "PR".
 * AppAcceptAck produces MSH and an accepting MSA, then PID, ORC and OBR segments that echo
 * identifiers from the original and add the VBECS order number. Both read separators and
 * application/facility ids from an HL7Interface built for CPRS and terminate each segment with a
 * carriage return. Each hands the joined text to VbecsHL7Bridge.BuildHL7ProtocolMessage and casts
 * the result to HL7OrgMessage.
 */
using System;
using System.Text;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using ApplicationServicesEM = renrelio.vbecs.ExceptionManagement; 

namespace renrelio.vbecs.DAL.HL7AL
{
	public class CprsOrgMessage
	{
		private const string ACK_MESSAGE_TYPE = @"ORG^O20";
		/// <summary>
		/// Both public methods compare the original's message type to this value and throw
		/// ArgumentException for any other type.
		/// </summary>
		private const string MESSAGE_TYPE = @"OMG^O19";
		/// <summary>
		/// Every segment built here ends with this character, which HL7 uses as its segment
		/// separator.
		/// </summary>
		private const string CARRIAGE_RETURN = "\r";

		public static HL7OrgMessage AckError(HL7OmgMessage originalMessage, AckCodes errorCode, string errorText)
		{
			// Validate input.
			if (originalMessage == null)
				throw new ArgumentNullException("originalMessage");
			if (originalMessage.GetMessageType() != MESSAGE_TYPE)
				throw new ArgumentException("originalMessage");

			// The caller's text is kept in errText, while errorText is cut down to the single line
			// that goes into the MSA and ORC segments.
			string errText = errorText;

			// Get just the first line of text (if necessary) for the error text.
			char[] endOfLineSeps = { '\r' };
			// The text is cut at the first carriage return and then at the first line feed, so
			// "Line one\nLine two" becomes "Line one".
			string[] errorTextSplit = errText.Split(endOfLineSeps);
			if (errorTextSplit.Length > 0)
				errorText = errorTextSplit[0];

			// Also break it up on line feeds to be safe.
			endOfLineSeps[0] = '\n';
			string[] errorTextSplit2 = errorText.Split(endOfLineSeps);
			if (errorTextSplit2.Length > 0)
				errorText = errorTextSplit2[0];

			// Limit the error text to 255 characters.
			if (errorText.Length > 255)
				errorText = errorText.Remove(255, errorText.Length - 255);

			// The interface is looked up by the name of the CPRS enum member and supplies the
			// separators, encoding characters, ids, processing id and version used in every
			// segment.
			HL7Interface intParms = new HL7Interface(Enum.GetName(typeof(InterfaceName), InterfaceName.CPRS));

			// Build response message segments
			StringBuilder responseSegments = new StringBuilder();
			responseSegments.Append(BuildMSHSegment(intParms));
			responseSegments.Append(@"MSA");
			responseSegments.Append(intParms.FieldSeparator);      // |
			responseSegments.Append(errorCode);
			responseSegments.Append(intParms.FieldSeparator);      // |
			// The original's message control id is echoed in MSA-2 so the sender can match this
			// acknowledgement to the order it sent.
			responseSegments.Append(originalMessage.GetMessageControlID()); //message control Id
			responseSegments.Append(intParms.FieldSeparator);      // |
			responseSegments.Append(errorText);                   // Error message text if any
			responseSegments.Append(CARRIAGE_RETURN);

			// This message should have at least one ORC.
			if (originalMessage.ORC.Length > 0 && (originalMessage.OrderControlCode != "PR"))
				responseSegments.Append(BuildHL7AckErrorORCSegment(intParms, originalMessage.ORC, errorText));

			// The cast requires the bridge to return an HL7OrgMessage for this ORG text; any other
			// message type throws InvalidCastException.
			HL7ProtocolMessage ackToSend = VbecsHL7Bridge.BuildHL7ProtocolMessage(responseSegments.ToString());
			return (HL7OrgMessage)ackToSend;
		}

		public static HL7OrgMessage AppAcceptAck(HL7OmgMessage originalMessage, OrderControlCodes ocCode, int vbecsOrderNumber)
		{
			// Validate input.
			if (originalMessage == null)
				throw new ArgumentNullException("originalMessage");
			if (originalMessage.GetMessageType() != MESSAGE_TYPE)
				throw new ArgumentException("originalMessage");
			// Order numbers below 1 are rejected because the number is written into ORC-3 and
			// OBR-3 as the filler order number.
			if (vbecsOrderNumber < 1)
				throw new ArgumentOutOfRangeException("vbecsOrderNumber");

			HL7Interface intParms = new HL7Interface(Enum.GetName(typeof(InterfaceName), InterfaceName.CPRS));

			// Build response message segments
			StringBuilder responseSegments = new StringBuilder();
			responseSegments.Append(BuildMSHSegment(intParms));
			responseSegments.Append(@"MSA");
			responseSegments.Append(intParms.FieldSeparator);                     // |
			responseSegments.Append(AckCodes.ApplicationAccept);
			responseSegments.Append(intParms.FieldSeparator);                     // |
			responseSegments.Append(originalMessage.GetMessageControlID());       // message control Id
			responseSegments.Append(CARRIAGE_RETURN);
			// Segments follow the fixed order MSH, MSA, PID, ORC, OBR, and each helper ends its
			// segment with a carriage return.
			responseSegments.Append(BuildHL7AckPIDSegment(intParms, originalMessage.PID));
			responseSegments.Append(BuildHL7AckORCSegment(intParms, originalMessage.ORC, ocCode, vbecsOrderNumber));
			responseSegments.Append(BuildHL7AckOBRSegment(intParms, originalMessage.OBR, vbecsOrderNumber));

			HL7ProtocolMessage ackToSend = VbecsHL7Bridge.BuildHL7ProtocolMessage(responseSegments.ToString());
			return (HL7OrgMessage)ackToSend;
		}

		private static string BuildMSHSegment(HL7Interface intParms)
		{
			StringBuilder ackSegment = new StringBuilder();
			ackSegment.Append(@"MSH");
			ackSegment.Append(intParms.FieldSeparator);
			// The encoding characters go directly after the first field separator, forming MSH-2.
			ackSegment.Append(intParms.EncodingCharacters);
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(intParms.VbecsApplicationId.Trim());
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(intParms.VbecsFacilityId.Trim());
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(intParms.InterfaceApplicationId.Trim());
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(intParms.InterfaceFacilityId.Trim());
			ackSegment.Append(intParms.FieldSeparator);
			// The "zzz" offset such as "-05:00" has its colon removed, giving "-0500" at the end
			// of the timestamp.
			ackSegment.Append(DateTime.Now.ToString("yyyyMMddHHmmsszzz").Replace(":", ""));
			ackSegment.Append(intParms.FieldSeparator);
			// Two separators in a row leave MSH-8 empty before the message type in MSH-9.
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(ACK_MESSAGE_TYPE); 
			ackSegment.Append(intParms.FieldSeparator);
			// The id comes from the local clock down to milliseconds, with "y" giving the year
			// without century.
			ackSegment.Append(@"VBECS" + DateTime.Now.ToString("yMMddHHmmssfff"));    // The message control id identifies which order packet the ack was sent for
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(intParms.ProcessingId);
			ackSegment.Append(intParms.FieldSeparator);
			ackSegment.Append(intParms.VersionId.Trim());
			ackSegment.Append(CARRIAGE_RETURN);

			return ackSegment.ToString();
		}

		#region Private functions to help with ack messages 
		/// <summary>
		/// Generate PID segment for Success ACK
		/// </summary>
		private static string BuildHL7AckPIDSegment(HL7Interface intParms, string[] pid)
		{
			string icnID = string.Empty;
			string vistaID = string.Empty;
			string ssn = string.Empty;

			// PID-3 is split into repetitions on the second encoding character, and each
			// repetition is split into components on the first. Component 5 (index 4) must exist,
			// and its type code NI, SS or PI selects the ICN, SSN or VistA id. Any other type code
			// is ignored, and if a type code repeats, the last one wins.
			foreach (string individualID in HL7Utility.ParseGetStringArray(pid[3],intParms.EncodingCharacters[1].ToString()))
			{
				string[] id= HL7Utility.ParseGetStringArray(individualID, intParms.EncodingCharacters[0].ToString());

				#region IDType Switch
				switch (id[4].ToString())
				{
					case "NI":
							icnID = HL7Utility.ConvertString(id[0]);
							break;

					case "SS":
							ssn = HL7Utility.ConvertString(id[0]);
							break;

					case "PI":
							vistaID = HL7Utility.ConvertString(id[0]);
							break;
				}
				#endregion
			}
			StringBuilder pidSegment = new StringBuilder();
			pidSegment.Append(@"PID");
			pidSegment.Append(intParms.FieldSeparator);     //  |
			pidSegment.Append(intParms.FieldSeparator);     //  |
			pidSegment.Append(intParms.FieldSeparator);     //  |
			// PID-3 is rebuilt as three repetitions in a fixed order: ICN with NI, then SSN with
			// SS, then the VistA id with PI. Each loop adds four component separators so the type
			// code lands in component 5, for example "123^^^^NI". An id that was not found leaves
			// that repetition's first component empty.
			pidSegment.Append(icnID);
			for (int i = 0; i <= 3; i++) 
				pidSegment.Append(intParms.EncodingCharacters[0].ToString());
			pidSegment.Append(@"NI");
			pidSegment.Append(intParms.EncodingCharacters[1].ToString());
			pidSegment.Append(ssn);
			for (int i = 0; i <= 3; i++)
				pidSegment.Append(intParms.EncodingCharacters[0].ToString());
			pidSegment.Append(@"SS");
			pidSegment.Append(intParms.EncodingCharacters[1].ToString());
			pidSegment.Append(vistaID);
			for (int i = 0; i <= 3; i++)
				pidSegment.Append(intParms.EncodingCharacters[0].ToString());
			pidSegment.Append(@"PI");
			pidSegment.Append(intParms.FieldSeparator);					// |	PID-4
			pidSegment.Append(intParms.FieldSeparator);					// |	PID-5

			// Only the first three name components are kept, and the first two are each followed
			// by a separator, so "DOE^JOHN^A^JR" becomes "DOE^JOHN^A" and "DOE" becomes "DOE^".
			string[] patPidName = HL7Utility.ParseGetStringArray(pid[5], intParms.EncodingCharacters[0].ToString());
			for (int i = 0; i < patPidName.Length; i++)
			{
				if (i == 0)
				{
					pidSegment.Append(patPidName[0].ToString());
					pidSegment.Append(intParms.EncodingCharacters[0].ToString());
				}
				if (i == 1)
				{
					pidSegment.Append(patPidName[1].ToString());
					pidSegment.Append(intParms.EncodingCharacters[0].ToString());
				}
				if (i == 2)
					pidSegment.Append(patPidName[2].ToString());
			}
			pidSegment.Append(intParms.FieldSeparator);					// |	PID-5

			pidSegment.Append(intParms.FieldSeparator);					// |	PID-6
			
			// PID-7 and PID-8 are copied unchanged from the original's pid array, whose index
			// matches the field number.
			pidSegment.Append(pid[7].ToString());						// PID-7
			pidSegment.Append(intParms.FieldSeparator);					// |	PID-7

			pidSegment.Append(pid[8].ToString());						// PID-8
			pidSegment.Append(CARRIAGE_RETURN);
			
			return pidSegment.ToString();

		}

		/// <summary>
		/// Generate ORC segment for Success ACK
		/// </summary>
		private static string BuildHL7AckORCSegment(HL7Interface intParms, string[] orc, OrderControlCodes OrderControlID, int VbecsOrderNumber)
		{
			StringBuilder orcSegment = new StringBuilder();
			orcSegment.Append(@"ORC");
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-1
			orcSegment.Append(OrderControlID);
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-2
			// The placer number in ORC-2 must have at least two components; only the first two are
			// echoed.
			string[] orcPlacerNumber = orc[2].Split(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerNumber[0].ToString());
			orcSegment.Append(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerNumber[1].ToString());
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-3
			// ORC-3 becomes the filler order number, for example order 1234 gives "1234^VBEC".
			orcSegment.Append(VbecsOrderNumber);
			orcSegment.Append(intParms.EncodingCharacters[0]);
			orcSegment.Append(@"VBEC");
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-4
			// ORC-4, the placer group number, also needs at least two components, and only the
			// first two are kept.
			string[] orcPlacerGroupNumber = orc[4].Split(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerGroupNumber[0].ToString());
			orcSegment.Append(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerGroupNumber[1].ToString());
			orcSegment.Append(CARRIAGE_RETURN);

			return orcSegment.ToString();
		}

		/// <summary>
		/// Generate ORC segment for Error ACK
		/// </summary>
		private static string BuildHL7AckErrorORCSegment(HL7Interface intParms, string[] orc, string errorText)
		{
			StringBuilder orcSegment = new StringBuilder();
			orcSegment.Append(@"ORC");
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-1
			// ORC-1 and ORC-5 are both set to "UA", and ORC-3 holds "^VBEC" with an empty number
			// because no VBECS order exists on this path.
			orcSegment.Append(@"UA");						// UA
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-2
			string[] orcPlacerNumber = orc[2].Split(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerNumber[0].ToString());
			orcSegment.Append(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerNumber[1].ToString());
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-3
			orcSegment.Append(intParms.EncodingCharacters[0]);					// ^
			orcSegment.Append(@"VBEC");
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-4
			string[] orcPlacerGroupNumber = orc[4].Split(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerGroupNumber[0].ToString());
			orcSegment.Append(intParms.EncodingCharacters[0]);
			orcSegment.Append(orcPlacerGroupNumber[1].ToString());
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-5
			orcSegment.Append(@"UA");						// UA
			// The eleven separators leave ORC-6 through ORC-15 empty, so the "^" and errorText
			// that follow form ORC-16, with the text in its second component.
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-6
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-7
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-8
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-9
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-10
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-11
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-12
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-13
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-14
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-15
			orcSegment.Append(intParms.FieldSeparator);				// |	ORC-16
			orcSegment.Append(intParms.EncodingCharacters[0]);	// ^
			orcSegment.Append(errorText);							// errorText
			orcSegment.Append(CARRIAGE_RETURN);

			return orcSegment.ToString();
		}

		/// <summary>
		/// Generate OBR segment for Success ACK
		/// </summary>
		private static string BuildHL7AckOBRSegment(HL7Interface intParms, string[] obr, int VbecsOrderNumber)
		{
			StringBuilder obrSegment = new StringBuilder();
			obrSegment.Append(@"OBR");
			obrSegment.Append(intParms.FieldSeparator);				// |	OBR-1
			// OBR-1, the set id, is always "1" because the acknowledgement carries a single OBR.
			obrSegment.Append(@"1");
			obrSegment.Append(intParms.FieldSeparator);				// |	OBR-2
			string[] obrPlacerNumber = obr[2].Split(intParms.EncodingCharacters[0]);
			obrSegment.Append(obrPlacerNumber[0].ToString());
			obrSegment.Append(intParms.EncodingCharacters[0]);
			obrSegment.Append(obrPlacerNumber[1].ToString());
			obrSegment.Append(intParms.FieldSeparator);				// |	OBR-3
			obrSegment.Append(VbecsOrderNumber);
			obrSegment.Append(intParms.EncodingCharacters[0]);
			obrSegment.Append(@"VBEC");
			obrSegment.Append(intParms.FieldSeparator);				// |	OBR-4
			// OBR-4 must have at least three components, and the first three are echoed. When it
			// has five or more, an empty fourth and the fifth are added, so "A^B^C^D^E" becomes
			// "A^B^C^^E" while "A^B^C" stays as it is.
			string[] obrEntityTypeIndicator = obr[4].Split(intParms.EncodingCharacters[0]);
			obrSegment.Append(obrEntityTypeIndicator[0].ToString());
			obrSegment.Append(intParms.EncodingCharacters[0]);
			obrSegment.Append(obrEntityTypeIndicator[1].ToString());
			obrSegment.Append(intParms.EncodingCharacters[0]);
			obrSegment.Append(obrEntityTypeIndicator[2].ToString());
			if (obrEntityTypeIndicator.Length > 4)
			{
				obrSegment.Append(intParms.EncodingCharacters[0]);
				obrSegment.Append(intParms.EncodingCharacters[0]);
				obrSegment.Append(obrEntityTypeIndicator[4].ToString());
			}
			obrSegment.Append(CARRIAGE_RETURN);
			return obrSegment.ToString();
		}
		#endregion

	} // End class CprsOrgMessage
} // End namespace renrelio.vbecs.DAL.HL7AL
