/*
 * Holds what a VistA server reports before sign-on and moves it to and from XML. Parse reads the
 * SetupInfo attributes and the IntroText CDATA, both found under one root element. It builds the
 * object through the constructor, so parsed data meets the same null and range checks as data
 * built in code. WriteSetupAndIntroInfoToXml writes the same two sibling elements. The intro text
 * is written as held, so text that came from Parse carries line breaks where the server sent <BR>
 * tags.
 */
using System;
using System.Globalization;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// What a VistA server tells a client before sign-on: its name, volume, UCI and device, how
	/// many sign-on attempts it allows, its timeout and its introductory text.
	/// </summary>
	public class RemoteServerSetupAndIntroInfo
	{
		private const string XMLCONSTS_SETUP_INFO_NODE_NAME = "SetupInfo";
		private const string XMLCONSTS_SERVER_NAME_ATTRIBUTE_NAME = "serverName";
		private const string XMLCONSTS_VOLUME_ATTRIBUTE_NAME = "volume";
		private const string XMLCONSTS_UCI_ATTRIBUTE_NAME = "uci";
		private const string XMLCONSTS_DEVICE_ATTRIBUTE_NAME = "device";
		private const string XMLCONSTS_NUMBER_ATTEMPTS_ATTRIBUTE_NAME = "numberAttempts";
		private const string XMLCONSTS_DTIME_ATTRIBUTE_NAME = "dtime";
		private const string XMLCONSTS_INTRO_TEXT_NODE_NAME = "IntroText";
		/// <summary>
		/// The server marks line breaks of the introductory text with this tag.
		/// </summary>
		private const string INTRO_TEXT_LINE_BREAK = "<BR>";

		private readonly string _serverName;
		private readonly string _volume;
		private readonly string _uci;
		private readonly string _device;
		private readonly int _numberOfAttempts;
		private readonly Timeout _timeout;
		private readonly string _introText;

		/// <summary>
		/// Constructor
		/// </summary>
		public RemoteServerSetupAndIntroInfo(string serverName, string volume, string uci, string device, int numberOfAttempts, Timeout timeout, string introText)
		{
			if(serverName == null)
				throw new ArgumentNullException("serverName");
			if(volume == null)
				throw new ArgumentNullException("volume");
			if(uci == null)
				throw new ArgumentNullException("uci");
			if(device == null)
				throw new ArgumentNullException("device");
			// Zero attempts is accepted; only negative counts are rejected.
			if(numberOfAttempts < 0)
				throw new ArgumentOutOfRangeException("numberOfAttempts", SR.Exceptions.InvalidNumberOfAttempts(numberOfAttempts));
			if(timeout == null)
				throw new ArgumentNullException("timeout");
			if(introText == null)
				throw new ArgumentNullException("introText");

			_serverName = serverName;
			_volume = volume;
			_uci = uci;
			_device = device;
			_numberOfAttempts = numberOfAttempts;
			_timeout = timeout;
			_introText = introText;
		}

		/// <summary>
		/// Deserializes the info from the element holding its SetupInfo and IntroText elements;
		/// the text's line-break tags become line breaks.
		/// </summary>
		public static RemoteServerSetupAndIntroInfo Parse(XmlElement rootElement)
		{
			if(rootElement == null)
				throw new ArgumentNullException("rootElement");

			// SetupInfo is looked up under the root, and IntroText is later read from the root as
			// well, not from inside SetupInfo.
			XmlElement setupInfo = XmlUtility.ParseGetRequiredElementByUniqueTagName(rootElement, XMLCONSTS_SETUP_INFO_NODE_NAME);

			int numberOfAttempts;
			string numberOfAttemptsString = XmlUtility.ParseGetRequiredAttributeValue(setupInfo, XMLCONSTS_NUMBER_ATTEMPTS_ATTRIBUTE_NAME);
			// NumberStyles.None allows digits only, so a sign, spaces or a value past
			// Int32.MaxValue fail here with XmlParseException; for this reason a negative count
			// from XML never reaches the constructor's range check.
			if(!Int32.TryParse(numberOfAttemptsString, NumberStyles.None, CultureInfo.InvariantCulture, out numberOfAttempts))
				throw new XmlParseException(SR.Exceptions.InvalidNumberOfAttempts(numberOfAttemptsString));

			// Arguments are evaluated left to right, so when several attributes are missing the
			// first one reported is serverName, then volume, uci, device and dtime. A bad dtime
			// value comes out as the StringParseException of Timeout.ParseStringInSeconds, not
			// wrapped in XmlParseException.
			return new RemoteServerSetupAndIntroInfo(
				XmlUtility.ParseGetRequiredAttributeValue(setupInfo, XMLCONSTS_SERVER_NAME_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(setupInfo, XMLCONSTS_VOLUME_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(setupInfo, XMLCONSTS_UCI_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(setupInfo, XMLCONSTS_DEVICE_ATTRIBUTE_NAME),
				numberOfAttempts,
				Timeout.ParseStringInSeconds(XmlUtility.ParseGetRequiredAttributeValue(setupInfo, XMLCONSTS_DTIME_ATTRIBUTE_NAME)),
				XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(rootElement, XMLCONSTS_INTRO_TEXT_NODE_NAME).Replace(INTRO_TEXT_LINE_BREAK, Environment.NewLine));
		}

		/// <summary>
		/// Serializes the info as SetupInfo and IntroText elements.
		/// </summary>
		public void WriteSetupAndIntroInfoToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			writer.WriteStartElement(XMLCONSTS_SETUP_INFO_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_SERVER_NAME_ATTRIBUTE_NAME, _serverName);
			writer.WriteAttributeString(XMLCONSTS_VOLUME_ATTRIBUTE_NAME, _volume);
			writer.WriteAttributeString(XMLCONSTS_UCI_ATTRIBUTE_NAME, _uci);
			writer.WriteAttributeString(XMLCONSTS_DEVICE_ATTRIBUTE_NAME, _device);
			writer.WriteAttributeString(XMLCONSTS_NUMBER_ATTEMPTS_ATTRIBUTE_NAME, _numberOfAttempts.ToString(CultureInfo.InvariantCulture));
			// Seconds are rounded up: a timeout of 1500 ms is written as 2 and parses back as 2000
			// ms, so a round trip can lengthen the timeout by up to 999 ms.
			writer.WriteAttributeString(XMLCONSTS_DTIME_ATTRIBUTE_NAME, _timeout.ToStringSeconds());
			writer.WriteEndElement();

			// IntroText is written after SetupInfo is closed, so it is its sibling, as Parse
			// expects.
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_INTRO_TEXT_NODE_NAME, _introText);
		}

		public string ServerName
		{
			get { return _serverName; }
		}

		public string Volume
		{
			get { return _volume; }
		}

		public string Uci
		{
			get { return _uci; }
		}

		public string Device
		{
			get { return _device; }
		}

		public int NumberOfAttempts
		{
			get { return _numberOfAttempts; }
		}

		public Timeout Timeout
		{
			get { return _timeout; }
		}

		public string IntroText
		{
			get { return _introText; }
		}
	}
}
