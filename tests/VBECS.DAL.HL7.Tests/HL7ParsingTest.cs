/*
 * Checks the HL7 helpers on a patient merge message: splitting it into segments, fields and
 * components, building its acknowledgment, and routing by interface. The parser tests give
 * messages to interfaces they do not serve, or of a type they do not take, and expect an
 * HL7Exception, while a matching merge reaches the database.
 */
using NUnit.Framework;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using renrelio.vbecs.DAL.HL7.Parsers;
using renrelio.vbecs.DAL.HL7AL;
using System.Data.SqlClient;

namespace renrelio.vbecs.DAL.HL7.Tests
{
	[TestFixture]
	public class HL7ParsingTest
	{
		[Test]
		public void MergeMessageIsReadIntoItsParts()
		{
			string message = HL7TestData.MergeMessage;

			// Message type and trigger event come from MSH-9 with the component separator replaced
			// by ~, giving ADT~A40.
			Assert.AreEqual("ADT~A40", HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(message));
			// The control id is MSH-10.
			Assert.AreEqual("5001234", HL7Utility.GetMessageControlID(message));
			// Delimiters come from MSH-1 and MSH-2 in the order field, component, repetition,
			// escape and subcomponent.
			CollectionAssert.AreEqual(new char[] { '|', '^', '~', '\\', '&' }, HL7Utility.ParseGetMessageDelimiters(message));
			// Index 2 is the PID segment, after MSH and EVN, and its field 3 holds the repeating
			// patient ids.
			string[] pid = HL7Utility.ParseGetAllMessageSegments(message)[2].Split('|');
			string[] ids = HL7Utility.ParseGetStringArray(pid[3], "~");
			// The second repetition splits into five components with the empty ones kept, and the
			// subcomponents of the fourth stay joined by &.
			Assert.AreEqual(new string[] { "7169", "", "", "USVHA&&0363", "PI" }, HL7Utility.ParseGetStringArray(ids[1], "^"));
			// A pair of double quotes, HL7's explicit null, converts to the empty string, and the
			// \F\ and \S\ escapes turn back into | and ^.
			Assert.AreEqual("", HL7Utility.ConvertString("\"\""));
			Assert.AreEqual("A|B^C", HL7Utility.ConvertString("A\\F\\B\\S\\C"));
		}

		[Test]
		public void AcknowledgmentAnswersTheMessageWithItsCode()
		{
			// The ack puts the incoming control id into MSA and swaps the sending and receiving
			// application and facility in its MSH.
			HL7AckMessage ack = HL7AckMessage.BuildAckMessage(HL7TestData.MergeMessage, AckCodes.Accept, string.Empty);

			Assert.AreEqual("AA", ack.AckCode);
			// The ack's type is ACK with the original trigger event, A40.
			Assert.AreEqual("ACK^A40", ack.GetMessageType());
			StringAssert.Contains("\rMSA|AA|5001234|\r", ack.Message);
			StringAssert.StartsWith("MSH|^~\\&|VBECS ADT|500^DOMAIN^DNS|MPIF TRIGGER|500^DOMAIN^DNS|", ack.Message);
			// The Error code produces AE.
			Assert.AreEqual("AE", HL7AckMessage.BuildAckMessage(HL7TestData.MergeMessage, AckCodes.Error, "x").AckCode);
			// The bridge recognizes the built ack text and returns an HL7AckMessage for it.
			Assert.IsInstanceOf(typeof(HL7AckMessage), VbecsHL7Bridge.BuildHL7ProtocolMessage(ack.Message));
		}

		[Test]
		public void MergeParserRefusesOtherInterfacesAndTypesAndEndsInTheDatabaseError()
		{
			PatientMergeHL7Parser parser = new PatientMergeHL7Parser();

			// The merge parser refuses the CPRS interface and, on PT_MERGE, the A08 update
			// message.
			Assert.Throws<HL7Exception>(delegate { parser.ParseHL7Message(HL7TestData.Interface("CPRS", 0), HL7TestData.MergeMessage); });
			Assert.Throws<HL7Exception>(delegate { parser.ParseHL7Message(HL7TestData.Interface("PT_MERGE", 0), HL7TestData.UpdateMessage); });
			// Without its database the parser logs the failure; marking it failed in the message log
			// then opens a connection, whose error the transactional runner passes on unwrapped.
			Assert.Throws<SqlException>(delegate { parser.ParseHL7Message(HL7TestData.Interface("PT_MERGE", 0), HL7TestData.MergeMessage); });
		}

		[Test]
		public void PreviousResultsNeedThePreviousResultsOrderControlCode()
		{
			// A minimal order with order control NW and an OBR service id whose second component
			// is CBC.
			HL7OmgMessage order = new HL7OmgMessage(
				"MSH|^~\\&|OERR|500|VBECS|500|20261213||OMG^O19|77|T|2.4\rORC|NW|123^OR|||\rOBR|1|123^OR||1^CBC^99VBC\r");

			Assert.AreEqual("NW", order.OrderControlCode);
			Assert.AreEqual("CBC", order.UniversalServiceID[1]);
			// NW is not the previous-results order control code, so processing refuses the
			// message.
			Assert.Throws<HL7Exception>(delegate { new CprsProcessPreviousLabResults(order).ProcessPreviousResults(); });
		}

		[Test]
		public void EachListenerLeadsToItsInterface()
		{
			// Each listener name maps to the interface it serves, while BCE_COTS maps to itself.
			Assert.AreEqual(InterfaceName.CPRS, HL7Interface.GetServedInterface(InterfaceName.CPRSHL7Listener));
			Assert.AreEqual(InterfaceName.PT_MERGE, HL7Interface.GetServedInterface(InterfaceName.PatientMergeHL7Listener));
			Assert.AreEqual(InterfaceName.PT_UPDATE, HL7Interface.GetServedInterface(InterfaceName.PatientUpdateHL7Listener));
			Assert.AreEqual(InterfaceName.BCE_COTS, HL7Interface.GetServedInterface(InterfaceName.BCE_COTS));
		}
	}
}
