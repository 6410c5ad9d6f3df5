/*
 * Checks that MalformedVistALinkMessageXmlSourceException wraps an XmlException as its
 * InnerException, can be built from null, and gives a non-null Message.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using NUnit.Framework;


namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	public class MalformedVistALinkMessageXmlSourceExceptionUnitTest
	{
		private XmlException _innerXmlXcp;
		private MalformedVistALinkMessageXmlSourceException _testXcp;

		#region Setup/Teardown

		[SetUp]
		public void SetUp()
		{
			// The XmlException is kept in a field so that Test_Constructor_Pass_4 can compare this
			// exact object with the wrapper's InnerException.
			_innerXmlXcp = new XmlException("Test", new Exception());
			_testXcp = new MalformedVistALinkMessageXmlSourceException(_innerXmlXcp);
		}

		[TearDown]
		public void TearDown()
		{
			_innerXmlXcp = null;
			_testXcp = null;
		}

		#endregion Setup/Teardown

		[Test]
		public void Test_Constructor_Pass_1()
		{
			Assert.IsNotNull(_testXcp);
		}

		[Test]
		public void Test_Constructor_Pass_2()
		{
			Assert.IsNotNull(new MalformedVistALinkMessageXmlSourceException(null));
		}

		[Test]
		public void Test_Constructor_Pass_3()
		{
			Assert.IsNotNull(_testXcp.Message);
		}

		[Test]
		public void Test_Constructor_Pass_4()
		{
			Assert.AreEqual(_innerXmlXcp, _testXcp.InnerException);
		}
	}
}
