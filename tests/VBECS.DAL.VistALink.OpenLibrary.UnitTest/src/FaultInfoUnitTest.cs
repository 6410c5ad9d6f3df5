using System;
using System.IO;
using System.Xml;
using System.Text;
using NUnit.Framework;


namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// Every test starts from a fresh instance built by SetUp, so tests that overwrite _testInfo do
	/// not affect each other.
	/// </summary>
	[TestFixture]
	public class FaultInfoUnitTest
	{
		// test values
		public readonly static FaultCode TestFaultCode = FaultCode.Server;
		/// <summary>
		/// The fault string must be non-empty: null raises ArgumentNullException and an empty
		/// string raises ArgumentOutOfRangeException, as the constructor tests below show.
		/// </summary>
		public const string TestFaultString = "Test fault string";
		public const string TestFaultActor = "Test fault actor";
		/// <summary>
		/// Kept as a string because FaultInfo takes the error code as text and the round-trip tests
		/// compare it as text.
		/// </summary>
		public const string TestErrorCode = "18001";
		public const string TestErrorType = "Test error type";
		public const string TestErrorMessage = "Test error message";

		private FaultInfo _testInfo;
		/// <summary>
		/// Filled only by InitReSerializedTwinCopyFromTestInfo, so it stays null in tests that
		/// never call it.
		/// </summary>
		private FaultInfo _twinTestInfo;

		#region Setup/Teardown

		[SetUp]
		public void SetUp()
		{
			_testInfo = GetTestFaultInfoInstance();
		}

		[TearDown]
		public void TearDown()
		{
			// Both references are cleared so no instance carries over into the next test.
			_testInfo = null;
			_twinTestInfo = null;
		}

		#endregion Setup/Teardown

		/// <summary>
		/// Public and static so the exception fixtures can build the same fully populated FaultInfo
		/// without repeating the argument list.
		/// </summary>
		public static FaultInfo GetTestFaultInfoInstance()
		{
			// will throw exceptions only if something is wrong with the values of test constants
			// in this class above

			return new FaultInfo(FaultCode.Server, TestFaultString, TestFaultActor, TestErrorCode, TestErrorType, TestErrorMessage);
		}

		//
		// Ctor tests
		//

		[Test]
		public void Test_Constructor_Pass_1()
		{
			Assert.AreNotEqual(null, _testInfo);
		}

		[Test]
		public void Test_Constructor_Pass_2()
		{
			// Only the fault code and fault string are required; the four trailing values may be
			// null.
			_testInfo = new FaultInfo(FaultCode.Server, TestFaultString, null, null, null, null);
			Assert.AreNotEqual(null, _testInfo);
		}

		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Test_Constructor_Fail_1()
		{
			// A null fault code is rejected before any other argument is checked.
			new FaultInfo(null, TestFaultString, null, null, null, null);
		}

		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Test_Constructor_Fail_2()
		{
			new FaultInfo(FaultCode.Server, null, null, null, null, null);
		}

		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_3()
		{
			// An empty fault string is treated as out of range rather than as null.
			new FaultInfo(FaultCode.Server, String.Empty, null, null, null, null);
		}

		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_Constructor_Fail_4()
		{
			// The XML element constructor rejects a null element.
			new FaultInfo(null);
		}

		//
		// Helper to check serialization completeness
		private static string GetSerializedFaultInfoAsXmlString(FaultInfo faultInfo)
		{
			// create a memory buffer
			MemoryStream memStream = new MemoryStream();
			// ASCII is used both to write and to read back the buffer, so the two must stay the
			// same or the returned string would not match the bytes written.
			XmlTextWriter xmlWriter = new XmlTextWriter(memStream, Encoding.ASCII);

			// setup an indenting so it's easy to inspect visually
			xmlWriter.Formatting = Formatting.Indented;

			// start message document
			xmlWriter.WriteStartDocument();

			// let FaultInfo instance serialize itself
			faultInfo.WriteFaultInfoToXml(xmlWriter);

			// end message document
			xmlWriter.WriteEndDocument();

			// flush streams to make sure everyone receives EOF
			xmlWriter.Flush();
			// The writer is flushed first so all of its buffered output reaches the memory stream
			// before ToArray copies it.
			memStream.Flush();

			// get the content from stream buffer and convert it to string
			return Encoding.ASCII.GetString(memStream.ToArray());
		}

		/// <summary>
		/// Writes _testInfo to XML and reads it back into a second instance, so the Pass_3 tests
		/// check that each field survives the round trip.
		/// </summary>
		private void InitReSerializedTwinCopyFromTestInfo()
		{
			// create redundant XML document to contain our serialized message
			XmlDocument inXmlDoc = new XmlDocument();

			// get test fault info serialized string and load XmlDocument object
			inXmlDoc.LoadXml(GetSerializedFaultInfoAsXmlString(_testInfo));

			// initialize our twin object
			_twinTestInfo = new FaultInfo(inXmlDoc.DocumentElement);

			// sanity check
			Assert.IsFalse(_testInfo == _twinTestInfo);
		}
			//
		// Test for ToSTring()
		//

		[Test]
		public void Test_ToString_Pass_1()
		{
			Assert.IsNotNull(_testInfo.ToString());
		}

		[Test]
		public void Test_ToString_Pass_2()
		{
			Assert.IsTrue(_testInfo.ToString() != String.Empty);
		}

		/// <summary>
		/// With the four optional values null, ToString is expected to print "N/A" four times.
		/// </summary>
		[Test]
		public void Test_ToString_Pass_3()
		{
			// to have all the OPTIONAL parameters as null, so we could count the 
			// number of replacements of N/A
			_testInfo = new FaultInfo(FaultCode.Server, TestFaultString, null, null, null, null);

			// walk the string of ToString result of fault info object and count all the
			// occurrences of n/a (4 are expected)
			int count = 0;
			int pos = 0;
			string toStringData = _testInfo.ToString();
			// Each search starts one character after the previous match, so every later occurrence
			// is counted once; for example, matches at positions 10 and 30 give a count of 2.
			while ((pos = toStringData.IndexOf("N/A", pos + 1)) >= 0)
				count++;
			Assert.AreEqual(4, count);
		}

		//
		// tests for serialization - deserialization
		//

		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_WriteFaultInfo_ToXml_Fail()
		{
			_testInfo.WriteFaultInfoToXml(null);
		}

		[Test]
		public void Test_FaultCode_Pass_1()
		{
			Assert.AreEqual(TestFaultCode, _testInfo.FaultCode);
		}

		[Test]
		public void Test_FaultCode_Pass_2()
		{
			Assert.AreEqual(_testInfo.FaultCode, _testInfo.FaultCode);
		}

		/// <summary>
		/// The fault code must come back equal after being written to XML and parsed again.
		/// </summary>
		[Test]
		public void Test_FaultCode_Pass_3()
		{
			InitReSerializedTwinCopyFromTestInfo();
			Assert.AreEqual(TestFaultCode, _twinTestInfo.FaultCode);
		}

		[Test]
		public void Test_FaultString_Pass_1()
		{
			Assert.AreEqual(TestFaultString, _testInfo.FaultString);
		}

		[Test]
		public void Test_FaultString_Pass_2()
		{
			Assert.AreEqual(_testInfo.FaultString, _testInfo.FaultString);
		}

		[Test]
		public void Test_FaultString_Pass_3()
		{
			InitReSerializedTwinCopyFromTestInfo();
			Assert.AreEqual(TestFaultString, _twinTestInfo.FaultString);
		}

		[Test]
		public void Test_FaultActor_Get_Pass_1()
		{
			Assert.AreEqual(TestFaultActor, _testInfo.FaultActor);
		}

		[Test]
		public void Test_FaultActor_Get_Pass_2()
		{
			Assert.AreEqual(_testInfo.FaultActor, _testInfo.FaultActor);
		}

		[Test]
		public void Test_FaultActor_Get_Pass_3()
		{
			InitReSerializedTwinCopyFromTestInfo();
			Assert.AreEqual(TestFaultActor, _twinTestInfo.FaultActor);
		}

		[Test]
		public void Test_ErrorCode_Get_Pass_1()
		{
			Assert.AreEqual(TestErrorCode, _testInfo.ErrorCode);
		}

		[Test]
		public void Test_ErrorCode_Get_Pass_2()
		{
			Assert.AreEqual(_testInfo.ErrorCode, _testInfo.ErrorCode);
		}

		[Test]
		public void Test_ErrorCode_Get_Pass_3()
		{
			InitReSerializedTwinCopyFromTestInfo();
			Assert.AreEqual(TestErrorCode, _twinTestInfo.ErrorCode);
		}

		[Test]
		public void Test_ErrorType_Get_Pass_1()
		{
			Assert.AreEqual(TestErrorType, _testInfo.ErrorType);
		}

		[Test]
		public void Test_ErrorType_Get_Pass_2()
		{
			Assert.AreEqual(_testInfo.ErrorType, _testInfo.ErrorType);
		}

		[Test]
		public void Test_ErrorType_Get_Pass_3()
		{
			InitReSerializedTwinCopyFromTestInfo();
			Assert.AreEqual(TestErrorType, _twinTestInfo.ErrorType);
		}

		[Test]
		public void Test_ErrorMessage_Get_Pass_1()
		{
			Assert.AreEqual(TestErrorMessage, _testInfo.ErrorMessage);
		}

		[Test]
		public void Test_ErrorMessage_Get_Pass_2()
		{
			Assert.AreEqual(_testInfo.ErrorMessage, _testInfo.ErrorMessage);
		}

		[Test]
		public void Test_ErrorMessage_Get_Pass_3()
		{
			InitReSerializedTwinCopyFromTestInfo();
			Assert.AreEqual(TestErrorMessage, _twinTestInfo.ErrorMessage);
		}
	}
}
