/*
 * Checks the three XmlParseException constructors. Without arguments the Message is still
 * non-null, with a message it is kept as given, and with a message and an inner exception both are
 * kept. SetUp runs before every test, so each test sees freshly built instances.
 */
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// This illustrates a simple test of the XmlParseException class.
	/// </summary>
	[TestFixture]
	public class XmlParseExceptionUnitTest
	{
		private const string TestString = "Test message";
		private const string _innerTestString = "Inner test message";
		private XmlParseException _xcp1;
		private XmlParseException _xcp2;
		private XmlParseException _xcp3;
		private XmlParseException _inner;


		[SetUp]
		public void SetUp()
		{
			_xcp1 = new XmlParseException();
			_xcp2 = new XmlParseException(TestString);
			_inner = new XmlParseException(_innerTestString);
			_xcp3 = new XmlParseException(TestString, _inner);
		}

		[Test]
		public void Test_Constructor_1_Pass_1()
		{
			Assert.IsNotNull(_xcp1);
		}

		[Test]
		public void Test_Constructor_1_Pass_2()
		{
			Assert.IsNotNull(_xcp1.Message);
		}

		[Test]
		public void Test_Constructor_2_Pass_1()
		{
			Assert.IsNotNull(_xcp2);
		}

		[Test]
		public void Test_Constructor_2_Pass_2()
		{
			Assert.AreEqual(TestString, _xcp2.Message);
		}

		[Test]
		public void Test_Constructor_3_Pass_1()
		{
			Assert.IsNotNull(_xcp3);
		}

		[Test]
		public void Test_Constructor_3_Pass_2()
		{
			Assert.AreEqual(TestString, _xcp3.Message);
		}

		[Test]
		public void Test_Constructor_3_Pass_3()
		{
			// Exception does not override Equals, so this asserts that the very instance passed in
			// is the one returned.
			Assert.AreEqual(_inner, _xcp3.InnerException);
		}
	}
}
