using System;

namespace renrelio.vbecs.DAL.HL7.OpenLibrary.Messages
{
	/// <summary>
	/// An HL7 message: its text, its delimiters, and its segments by type (the first of each).
	/// Fields of a segment are indexed by their HL7 number (index 0 is the segment name); for MSH,
	/// whose first field is the separator itself, index n holds MSH-(n+1).
	/// </summary>
	public class HL7ProtocolMessage
	{
		private readonly string _message;
		private readonly char[] _delimiters;
		private readonly string[] _segments;

		public HL7ProtocolMessage(string message)
		{
			if (message == null || message.Length == 0)
			{
				throw new ArgumentNullException("message");
			}

			_message = message;
			_delimiters = HL7Utility.ParseGetMessageDelimiters(message);
			_segments = HL7Utility.ParseGetAllMessageSegments(message);
		}

		/// <summary>
		/// The message text.
		/// </summary>
		public string Message
		{
			get { return _message; }
		}

		/// <summary>
		/// [0] field, [1] component, [2] repetition, [3] escape, [4] subcomponent.
		/// </summary>
		public char[] Delimiters
		{
			get { return _delimiters; }
		}

		/// <summary>
		/// MSH-9 as it stands, as "OMG^O19".
		/// </summary>
		public string GetMessageType()
		{
			string[] msh = GetSegment("MSH");
			return msh.Length > 8 ? msh[8] : string.Empty;
		}

		public string GetMessageControlID()
		{
			return HL7Utility.GetMessageControlID(_message);
		}

		/// <summary>
		/// The fields of the first segment of the type; an empty array where there is none.
		/// </summary>
		protected string[] GetSegment(string segmentType)
		{
			foreach (string segment in _segments)
			{
				string[] fields = segment.Split(_delimiters[0]);
				if (fields[0] == segmentType)
				{
					return fields;
				}
			}
			return new string[0];
		}
	}
}
