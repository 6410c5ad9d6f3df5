/*
 * Checks the three FlatMediumParseException constructors: no arguments, a message, and a message
 * with an inner exception. SetUp builds one instance of each before every test, so each test reads
 * a fresh object.
 */
using NUnit.Framework;


namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	[TestFixture]
	public class FlatMediumParseExceptionUnitTest
	{
		private const string TestString = "Test message";
		private const string _innerTestString = "Inner test message";

		private FlatMediumParseException _xcp1;
		private FlatMediumParseException _xcp2;
		private FlatMediumParseException _xcp3;
		private FlatMediumParseException _inner;

		#region Setup/Teardown

		[SetUp]
		public void SetUp()
		{
			_xcp1 = new FlatMediumParseException();
			_xcp2 = new FlatMediumParseException(TestString);
			_inner = new FlatMediumParseException(_innerTestString);
			// _inner is created first so that Test_Constructor_3_Pass_3 can compare this same
			// reference with InnerException.
			_xcp3 = new FlatMediumParseException(TestString, _inner);
		}

		#endregion       

		[Test]
		public void Test_Constructor_1_Pass_1()
		{
			Assert.IsNotNull(_xcp1);
		}

		[Test]
		public void Test_Constructor_1_Pass_2()
		{
			// The parameterless constructor still has to produce a non-null Message.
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
			Assert.AreEqual(_inner, _xcp3.InnerException);
		}
	}
}
