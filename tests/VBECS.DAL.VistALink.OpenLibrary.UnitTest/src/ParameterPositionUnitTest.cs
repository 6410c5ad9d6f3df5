/*
 * NUnit fixture for ParameterPosition, which holds a 1-based position between 1 and
 * GlobalConfig.MaxRpcParametersNumber inclusive. Construction inside that range gives back the
 * value unchanged through ToInt32 and ToString. Construction with 0, -1 or the maximum plus one
 * throws ArgumentOutOfRangeException. Parse gives StringParseException for out-of-range,
 * non-numeric or empty text and ArgumentNullException for null. SetUp builds a new instance at
 * position 1 before every test, so a test that reassigns _testPos does not affect other tests.
 */
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <remarks>
	/// ParameterPositionUnitTest.cs
	/// </remarks>
	[TestFixture]
	public class ParameterPositionUnitTest
	{
		#region Private Fields

		private ParameterPosition _testPos;
		/// <summary>
		/// Position 1 is the lowest value accepted, since Test_Constructor_Fail_2 shows that 0 is
		/// rejected.
		/// </summary>
		private int _testPosValue = 1;

		#endregion Private Fields

		#region Support Methods

		[SetUp]
		public void SetUp()
		{
			_testPos = new ParameterPosition(_testPosValue);
		}

		[TearDown]
		public void TearDown()
		{
			_testPos = null;
		}

		#endregion Support Methods

		#region Constructor Test Methods

		[Test]
		public void Test_Constructor_Pass_1()
		{
			Assert.IsNotNull(_testPos);
		}

		[Test]
		public void Test_Constructor_Pass_2()
		{
			Assert.AreEqual(_testPosValue, _testPos.ToInt32());
		}

		[Test]
		public void Test_Constructor_Pass_3()
		{
			// The maximum itself is accepted, so the upper bound is inclusive;
			// Test_Constructor_Fail_3 rejects the maximum plus one.
			_testPos = new ParameterPosition(GlobalConfig.MaxRpcParametersNumber);
			Assert.AreEqual(GlobalConfig.MaxRpcParametersNumber, _testPos.ToInt32());
		}

		[Test, ExpectedException(typeof(System.ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_1()
		{
			new ParameterPosition(-1);
		}

		[Test, ExpectedException(typeof(System.ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_2()
		{
			new ParameterPosition(0);
		}

		[Test, ExpectedException(typeof(System.ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_3()
		{
			new ParameterPosition(GlobalConfig.MaxRpcParametersNumber + 1);
		}

		#endregion Constructor Test Methods

		#region ToInt32 Test Methods

		[Test]
		public void Test_ToInt32_Pass_1()
		{
			// Two calls on the same instance must return the same number, so ToInt32 has no side
			// effect on the value.
			Assert.AreEqual(_testPos.ToInt32(), _testPos.ToInt32());
		}

		[Test]
		public void Test_ToInt32_Pass_2()
		{
			Assert.AreEqual(_testPosValue, _testPos.ToInt32());
		}

		#endregion Test Methods

		#region ToString Test Methods

		[Test]
		public void Test_ToString_Pass()
		{
			// ToString must give the plain decimal form of the position, the same text that
			// Int32.ToString gives for 1.
			Assert.AreEqual(_testPosValue.ToString(), _testPos.ToString());
		}

		#endregion ToString Test Methods

		#region Parse Test Methods

		[Test]
		public void Test_Parse_Pass_1()
		{
			_testPos = ParameterPosition.Parse("1");
			Assert.AreEqual(1, _testPos.ToInt32());
		}

		[Test]
		public void Test_Parse_Pass_2()
		{
			_testPos = ParameterPosition.Parse(GlobalConfig.MaxRpcParametersNumber.ToString());
			Assert.AreEqual(GlobalConfig.MaxRpcParametersNumber, _testPos.ToInt32());
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_1()
		{
			// Parse applies the same 1-based range check as the constructor but reports the
			// failure as StringParseException, not ArgumentOutOfRangeException.
			ParameterPosition.Parse("0");
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_2()
		{
			ParameterPosition.Parse("-1");
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_3()
		{
			ParameterPosition.Parse("aaa");
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_4()
		{
			// An empty string is treated as badly formed text (StringParseException), while null
			// in the next test raises ArgumentNullException.
			ParameterPosition.Parse("");
		}

		[Test, ExpectedException(typeof(System.ArgumentNullException))]
		public void Test_Parse_Fail_5()
		{
			ParameterPosition.Parse(null);
		}

		#endregion Parse Test Methods
	} // end ParameterPositionUnitTest
}
