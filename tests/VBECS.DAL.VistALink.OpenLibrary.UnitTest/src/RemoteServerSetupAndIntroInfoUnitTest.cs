/*
 * Checks RemoteServerSetupAndIntroInfo by building the same server setup data in three ways:
 * through the constructor, by parsing XML filled in from TestXmlTemplate, and by parsing what
 * WriteSetupAndIntroInfoToXml writes for the constructed instance. SetUp creates all three before
 * each test, and the round-tripped copy depends on _testRssii already existing. For each property,
 * one test per source compares it with the same constant. The Parse failure tests pass null, a
 * root element with an unexpected name, SetupInfo with one attribute removed, or SetupInfo with a
 * bad numeric attribute.
 */
using System;
using System.IO;
using System.Xml;
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <remarks>
	/// RemoteServerSetupAndIntroInfoUnitTest.cs
	/// </remarks>
	[TestFixture]
	public class RemoteServerSetupAndIntroInfoUnitTest
	{
		#region Private Constants

		/// <summary>
		/// The &lt;BR&gt; marker is kept as-is by the constructor, but both parsed copies must
		/// return it replaced by Environment.NewLine (see the IntroText tests).
		/// </summary>
		private const string TestIntroText = "Test Intro Text Line 1<BR>Test Intro Text Line 2";
		private const string TestServerName = "Test Server Name";
		private const string TestVolume = "Test Volume";
		private const string TestUci = "Test UCI";
		private const string TestDevice = "Test Device";
		private const int TestNumberOfAttempts = 5;
		/// <summary>
		/// The text that ToStringSeconds writes into the dtime attribute must parse back to the
		/// same ToInt32Milliseconds value, or the Timeout tests for the parsed copies fail.
		/// </summary>
		private static readonly Timeout TestTimeout = new Timeout(1000);
		/// <summary>
		/// Placeholders {0} to {6} line up with the arguments in GetXmlElementFromTestXmlString.
		/// The intro text sits in CDATA so its &lt;BR&gt; is read as text and not as an element.
		/// SetupInfo must stay the first child of TestRoot, because both crash helpers take
		/// FirstChild.
		/// </summary>
		private const string TestXmlTemplate =
		#region TestXmlTemplate
			@"<?xml version=""1.0"" encoding=""UTF-8""?>
				<TestRoot>
					<SetupInfo serverName=""{0}"" volume=""{1}"" uci=""{2}"" device=""{3}"" numberAttempts=""{4}"" dtime=""{5}"" />
					<IntroText><![CDATA[{6}]]></IntroText>
				</TestRoot>";
		#endregion TestXmlTemplate

		#endregion Private Constants

		#region Private Fields

		private RemoteServerSetupAndIntroInfo _testRssii;
		private RemoteServerSetupAndIntroInfo _deserializedTestRssii;
		private RemoteServerSetupAndIntroInfo _reserializedTestRssii;

		#endregion Private Fields

		#region Support Methods

		private XmlElement GetXmlElementFromTestXmlString()
		{
			// Fills the template in the same order as the constructor arguments, except that the
			// timeout goes in as seconds text.
			return TestUtility.GetXmlElementFromXmlString(
				String.Format(
					TestXmlTemplate,
					TestServerName, TestVolume, TestUci, TestDevice,
					TestNumberOfAttempts,
					TestTimeout.ToStringSeconds(),
					TestIntroText));
		}

		private RemoteServerSetupAndIntroInfo GetDeserializedTestRssii()
		{
			return
				RemoteServerSetupAndIntroInfo.Parse(
					GetXmlElementFromTestXmlString());
		}

		/// <summary>
		/// The writer's output is wrapped in one StartRoot element, so the result is a
		/// single-rooted document that TestUtility can load and Parse can read.
		/// </summary>
		private string GetTestRssiiSerializedToXmlString()
		{
			Assert.IsNotNull(_testRssii);

			MemoryStream testStream = new MemoryStream();
			// The same ASCII encoding is used for writing and for the final GetString, so the
			// bytes turn back into the text that was written.
			XmlWriter testWriter = new XmlTextWriter(testStream, System.Text.Encoding.ASCII);

			// Created the Root to make the results parseable
			testWriter.WriteStartElement("StartRoot");

			// Write the element to test
			_testRssii.WriteSetupAndIntroInfoToXml(testWriter);

			// Close the Root
			testWriter.WriteEndElement();
			// The writer must be flushed before ToArray, or output still buffered in the
			// XmlTextWriter would be missing from the returned string.
			testWriter.Flush();

			// This flush shouldn't be necessary, but just to make sure
			testStream.Flush();

			// Return the output
			return System.Text.Encoding.ASCII.GetString(testStream.ToArray());
		}

		private RemoteServerSetupAndIntroInfo GetReserializedTestRssii()
		{
			// Write-then-parse round trip: every property read from this copy must equal the
			// constant used to construct _testRssii.
			return
				RemoteServerSetupAndIntroInfo.Parse(
					TestUtility.GetXmlElementFromXmlString(
						GetTestRssiiSerializedToXmlString()));
		}

		[SetUp]
		public void SetUp()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, TestVolume, TestUci, TestDevice,
					TestNumberOfAttempts,
					TestTimeout, TestIntroText);
			// Parsed from the template XML, independent of _testRssii.
			_deserializedTestRssii = GetDeserializedTestRssii();
			// Must run after _testRssii is assigned, because serialization asserts it is not null.
			_reserializedTestRssii = GetReserializedTestRssii();
		}

		[TearDown]
		public void TearDown()
		{
			_testRssii = null;
			_deserializedTestRssii = null;
			_reserializedTestRssii = null;
		}

		#endregion Support Methods

		#region Constructor Test Methods

		[Test]
		public void Test_Constructor_1_Pass_1()
		{
			Assert.IsNotNull(_testRssii);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Constructor_1_Fail_1()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					null, TestVolume, TestUci, TestDevice,
					TestNumberOfAttempts,
					TestTimeout, TestIntroText);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Constructor_1_Fail_2()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, null, TestUci, TestDevice,
					TestNumberOfAttempts,
					TestTimeout, TestIntroText);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Constructor_1_Fail_3()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, TestVolume, null, TestDevice,
					TestNumberOfAttempts,
					TestTimeout, TestIntroText);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Constructor_1_Fail_4()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, TestVolume, TestUci, null,
					TestNumberOfAttempts,
					TestTimeout, TestIntroText);
		}

		/// <summary>
		/// A negative number of attempts is a range error; null for any string argument or for the
		/// timeout gives ArgumentNullException instead.
		/// </summary>
		[Test, ExpectedException(typeof(System.ArgumentOutOfRangeException))]
		public void Test_Constructor_1_Fail_5()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, TestVolume, TestUci, TestDevice,
					-1,
					TestTimeout, TestIntroText);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Constructor_1_Fail_6()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, TestVolume, TestUci, TestDevice,
					TestNumberOfAttempts,
					null, TestIntroText);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Constructor_1_Fail_7()
		{
			_testRssii =
				new RemoteServerSetupAndIntroInfo(
					TestServerName, TestVolume, TestUci, TestDevice,
					TestNumberOfAttempts,
					TestTimeout, null);
		}

		#endregion Constructor Test Methods

		#region Parse Test Methods

		[Test]
		public void Test_Parse_Pass_1()
		{
			Assert.IsNotNull(_deserializedTestRssii);
		}

		[Test]
		public void Test_Parse_Pass_2()
		{
			Assert.IsNotNull(_reserializedTestRssii);
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Parse_Fail_1()
		{
			_testRssii = RemoteServerSetupAndIntroInfo.Parse(null);
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_2()
		{
			XmlDocument misleadingXml = new XmlDocument();
			// The root element's name is not one of the expected names, so Parse must reject the
			// structure with XmlParseException.
			misleadingXml.AppendChild(
				misleadingXml.CreateElement(new Guid().ToString()));
			_testRssii = RemoteServerSetupAndIntroInfo.Parse(misleadingXml.DocumentElement);
		}

		/// <summary>
		/// Removes one attribute from SetupInfo and passes that SetupInfo element itself, not the
		/// TestRoot wrapper, to Parse.
		/// </summary>
		private void CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(string attributeToRemove)
		{
			// FirstChild is the <SetupInfo> element
			XmlElement setupInfoTestNode =
				(XmlElement)GetXmlElementFromTestXmlString().FirstChild;
			setupInfoTestNode.RemoveAttribute(attributeToRemove);
			_testRssii = RemoteServerSetupAndIntroInfo.Parse(setupInfoTestNode);
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_3()
		{
			CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(
				"serverName");
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_4()
		{
			CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(
				"volume");
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_5()
		{
			CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(
				"uci");
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_6()
		{
			CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(
				"device");
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_7()
		{
			CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(
				"numberAttempts");
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_8()
		{
			CrashParseByRemovingAttributeFromServerInfoTestXmlFragment(
				"dtime");
		}

		/// <summary>
		/// Unlike the removal helper, this one replaces an attribute value on SetupInfo and passes
		/// the whole TestRoot element to Parse.
		/// </summary>
		private void CrashParseByMessingUpAttributeInServerInfoTestXmlFragment(string attributeToMessUp, string badValueToSet)
		{
			XmlElement testServerInfoXml = GetXmlElementFromTestXmlString();
			// FirstChild is the <SetupInfo> element
			((XmlElement)testServerInfoXml.FirstChild).SetAttribute(attributeToMessUp, badValueToSet);
			_testRssii = RemoteServerSetupAndIntroInfo.Parse(testServerInfoXml);
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_9()
		{
			// A negative numberAttempts is reported as XmlParseException, matching the
			// constructor's rejection of -1.
			CrashParseByMessingUpAttributeInServerInfoTestXmlFragment(
				"numberAttempts", "-1");
		}

		[Test, ExpectedException(typeof(XmlParseException))]
		public void Test_Parse_Fail_10()
		{
			CrashParseByMessingUpAttributeInServerInfoTestXmlFragment(
				"numberAttempts", "###");
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_11()
		{
			// A bad dtime surfaces as StringParseException, not XmlParseException, unlike a bad
			// numberAttempts.
			CrashParseByMessingUpAttributeInServerInfoTestXmlFragment(
				"dtime", "-1");
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_12()
		{
			CrashParseByMessingUpAttributeInServerInfoTestXmlFragment(
				"dtime", "###");
		}

		#endregion Parse Test Methods

		#region ServerName Test Methods

		[Test]
		public void Test_ServerName_Pass_1()
		{
			Assert.AreEqual(TestServerName, _testRssii.ServerName);
		}

		[Test]
		public void Test_ServerName_Pass_2()
		{
			Assert.AreEqual(TestServerName, _deserializedTestRssii.ServerName);
		}

		[Test]
		public void Test_ServerName_Pass_3()
		{
			Assert.AreEqual(TestServerName, _reserializedTestRssii.ServerName);
		}

		#endregion ServerName Test Methods

		#region Volume Test Methods

		[Test]
		public void Test_Volume_Pass_1()
		{
			Assert.AreEqual(TestVolume, _testRssii.Volume);
		}

		[Test]
		public void Test_Volume_Pass_2()
		{
			Assert.AreEqual(TestVolume, _deserializedTestRssii.Volume);
		}

		[Test]
		public void Test_Volume_Pass_3()
		{
			Assert.AreEqual(TestVolume, _reserializedTestRssii.Volume);
		}

		#endregion Volume Test Methods

		#region Uci Test Methods

		[Test]
		public void Test_Uci_Pass_1()
		{
			Assert.AreEqual(TestUci, _testRssii.Uci);
		}

		[Test]
		public void Test_Uci_Pass_2()
		{
			Assert.AreEqual(TestUci, _deserializedTestRssii.Uci);
		}

		[Test]
		public void Test_Uci_Pass_3()
		{
			Assert.AreEqual(TestUci, _reserializedTestRssii.Uci);
		}

		#endregion Uci Test Methods

		#region Device Test Methods

		[Test]
		public void Test_Device_Pass_1()
		{
			Assert.AreEqual(TestDevice, _testRssii.Device);
		}

		[Test]
		public void Test_Device_Pass_2()
		{
			Assert.AreEqual(TestDevice, _deserializedTestRssii.Device);
		}

		[Test]
		public void Test_Device_Pass_3()
		{
			Assert.AreEqual(TestDevice, _reserializedTestRssii.Device);
		}

		#endregion Device Test Methods

		#region NumberOfAttempts Test Methods

		[Test]
		public void Test_NumberOfAttempts_Pass_1()
		{
			Assert.AreEqual(TestNumberOfAttempts, _testRssii.NumberOfAttempts);
		}

		[Test]
		public void Test_NumberOfAttempts_Pass_2()
		{
			Assert.AreEqual(TestNumberOfAttempts, _deserializedTestRssii.NumberOfAttempts);
		}

		[Test]
		public void Test_NumberOfAttempts_Pass_3()
		{
			Assert.AreEqual(TestNumberOfAttempts, _reserializedTestRssii.NumberOfAttempts);
		}

		#endregion NumberOfAttempts Test Methods

		#region Timeout Test Methods

		[Test]
		public void Test_Timeout_Pass_1()
		{
			// Compares millisecond counts rather than the Timeout objects themselves.
			Assert.AreEqual(TestTimeout.ToInt32Milliseconds(), _testRssii.Timeout.ToInt32Milliseconds());
		}

		[Test]
		public void Test_Timeout_Pass_2()
		{
			Assert.AreEqual(TestTimeout.ToInt32Milliseconds(), _deserializedTestRssii.Timeout.ToInt32Milliseconds());
		}

		[Test]
		public void Test_Timeout_Pass_3()
		{
			Assert.AreEqual(TestTimeout.ToInt32Milliseconds(), _reserializedTestRssii.Timeout.ToInt32Milliseconds());
		}

		[Test]
		public void Test_IntroText_Pass_1()
		{
			Assert.AreEqual(TestIntroText, _testRssii.IntroText);
		}

		[Test]
		public void Test_IntroText_Pass_2()
		{
			Assert.AreEqual(TestIntroText.Replace("<BR>", Environment.NewLine), _deserializedTestRssii.IntroText);
		}

		[Test]
		public void Test_IntroText_Pass_3()
		{
			// The write-then-parse round trip goes through Parse as well, so it gives the same
			// newline conversion as the directly parsed copy.
			Assert.AreEqual(TestIntroText.Replace("<BR>", Environment.NewLine), _reserializedTestRssii.IntroText);
		}

		#endregion Timeout Test Methods

		#region Serialization Test Methods

		[Test]
		public void Test_WriteSetupAndIntroInfoToXml_Pass()
		{
			// Only checks that serialization produces output; the round-trip tests above check the
			// content.
			Assert.IsNotNull(GetTestRssiiSerializedToXmlString());
		}

		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Test_WriteSetupAndIntroInfoToXml_Fail()
		{
			// A null XmlWriter must raise ArgumentNullException rather than write nothing.
			_testRssii.WriteSetupAndIntroInfoToXml(null);
		}

		#endregion Serialization Test Methods
	} // end RemoteServerSetupAndIntroInfoUnitTest
}
