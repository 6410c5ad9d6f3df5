/*
 * Holds sample HL7 messages and builds HL7Interface objects from a one-row table shaped like the
 * interface control rows, so tests can get an interface for any name and port without a database.
 */
using System.Data;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Tests
{
	/// <summary>
	/// Interface settings as the interface control table holds them, and sample messages.
	/// </summary>
	internal static class HL7TestData
	{
		/// <summary>
		/// An A40 merge, where PID carries the patient and MRG the record merged into it; segments
		/// end in carriage returns, as HL7 requires.
		/// </summary>
		public const string MergeMessage =
			"MSH|^~\\&|MPIF TRIGGER|500^DOMAIN^DNS|VBECS ADT|500^DOMAIN^DNS|20261213101500-0500||ADT^A40|5001234|T|2.4|||AL|AL|\r" +
			"EVN|A40|20261213101500-0500|||\r" +
			"PID|1||1012345678V123456^^^USVHA&&0363^NI~7169^^^USVHA&&0363^PI~666001234^^^USSSA&&0363^SS||DOE^JANE^Q^JR||19500101|F\r" +
			"MRG|1012345679V654321^^^USVHA&&0363^NI~7170^^^USVHA&&0363^PI||||||DOE^JANET^^\r";

		/// <summary>
		/// An A08 update whose control id 5001235 the listener test expects back in its error
		/// acknowledgment.
		/// </summary>
		public const string UpdateMessage =
			"MSH|^~\\&|VISTA ADT|500^DOMAIN^DNS|VBECS ADT|500^DOMAIN^DNS|20261213101600-0500||ADT^A08|5001235|T|2.4|||AL|AL|\r" +
			"PID|1||7169^^^USVHA&&0363^PI||DOE^JANE^Q||19500101|F\r";

		public static HL7Interface Interface(string name, int port)
		{
			DataTable table = new DataTable();
			// The text columns are added in the same order as the values in the row below, which
			// fills them by position.
			foreach (string column in new string[] { "InterfaceName", "FieldSeparator", "EncodingCharacters", "VbecsApplicationId", "VbecsFacilityId",
				"InterfaceApplicationId", "InterfaceFacilityId", "ProcessingId", "VersionId", "VbecsIPAddress" })
				table.Columns.Add(column, typeof(string));
			table.Columns.Add("InterfaceActiveIndicator", typeof(bool));
			table.Columns.Add("VbecsPortNumber", typeof(int));
			// Only the name and port vary. With port 0 the listener test connects to the port the
			// listener reports after starting.
			table.Rows.Add(name, "|", "^~\\&", "VBECS ADT", "500", "MPIF TRIGGER", "500", "T", "2.4", "127.0.0.1", true, port);
			return new HL7Interface(table.Rows[0]);
		}
	}
}
