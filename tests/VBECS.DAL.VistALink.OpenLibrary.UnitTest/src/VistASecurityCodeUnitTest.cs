using System;

using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// This class is a sample unit test fixture for the VistASecurityCode class.
	/// </summary>
	[TestFixture]
	public class VistASecurityCodeUnitTest
	{
		/// <summary>
		/// Both good codes mix letters, digits and '#', and each must round-trip unchanged through
		/// ToString and the encoding tests.
		/// </summary>
		private static readonly string[] GoodSecurityCodeStrings =
				new string[] {"123Santa#", "Claus123#"};

		/// <summary>
		/// Index 5 must stay null, because Test_Constructor_Fail_6 and Test_Parse_Fail_6 expect
		/// ArgumentNullException from it, while indexes 0 to 4 expect the format errors.
		/// </summary>
		private static readonly string[] BadSecurityCodeStrings =
				new string[] {"", "Mr. ", "Donald;", "--- Du^ck ---", ", Senior:", null};


		[Test]
		public void Test_Constructor_And_ToString_Pass()
		{
			for (int i=0; i < GoodSecurityCodeStrings.Length; i++)
			{
				CreateAndVerifyConstructorAndToString(GoodSecurityCodeStrings[i]);
			}
		}

		private void CreateAndVerifyConstructorAndToString(string
				goodSecurityCodeString)
		{
			VistASecurityCode securityCode =
					new VistASecurityCode(goodSecurityCodeString);
			Assert.IsNotNull(securityCode);
			// Calling ToString twice checks that it gives the same text each time, before it is
			// compared with the source string.
			Assert.AreEqual(securityCode.ToString(), securityCode.ToString());
			Assert.AreEqual(goodSecurityCodeString, securityCode.ToString());
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_1()
		{
			FailCreate(BadSecurityCodeStrings[0]);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_2()
		{
			FailCreate(BadSecurityCodeStrings[1]);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_3()
		{
			FailCreate(BadSecurityCodeStrings[2]);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_4()
		{
			FailCreate(BadSecurityCodeStrings[3]);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Constructor_Fail_5()
		{
			FailCreate(BadSecurityCodeStrings[4]);
		}

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_Constructor_Fail_6()
		{
			FailCreate(BadSecurityCodeStrings[5]);
		}

		[Test]
		public void Test_IsValidCodeString_Pass()
		{
			string reasonForBadness;
			foreach (string goodSecurityCodeString in GoodSecurityCodeStrings)
			{
				Assert.IsTrue(VistASecurityCode.IsValidCodeString(
						goodSecurityCodeString, out reasonForBadness));
			}
		}

		[Test]
		public void Test_IsValidCodeString_Fail()
		{
			string reasonForBadness;
			foreach (string badSecurityCodeString in BadSecurityCodeStrings)
			{
				// reasonForBadness is not checked; only the false result matters, and the null
				// entry must produce false rather than throw.
				Assert.IsTrue(!VistASecurityCode.IsValidCodeString(
						badSecurityCodeString, out reasonForBadness));
			}
		}

		private void FailCreate(string badSourceSecurityCodeString)
		{
			// Only the constructor call matters; the calling test's ExpectedException attribute
			// decides pass or fail.
			VistASecurityCode securityCode =
					new VistASecurityCode(badSourceSecurityCodeString);
		}

		[Test]
		public void Test_ToVistAObfuscatedString_Pass()
		{
			for (int i = 0; i < GoodSecurityCodeStrings.Length; i++)
			{
				VistASecurityCode securityCode =
						new VistASecurityCode(GoodSecurityCodeStrings[i]);

				// this should never fail
				Assert.AreEqual(VistAObfuscator.Deobfuscate(securityCode.ToVistAObfuscatedString()),
						VistAObfuscator.Deobfuscate(securityCode.ToVistAObfuscatedString()));

				// code should be the same
				Assert.AreEqual(GoodSecurityCodeStrings[i],
						VistAObfuscator.Deobfuscate(securityCode.ToVistAObfuscatedString()));
			}
		}

		[Test]
		public void Test_ParseVistAObfuscatedString_Pass()
		{
			for (int i = 0; i < GoodSecurityCodeStrings.Length; i++)
			{
				VistASecurityCode securityCode = VistASecurityCode.
						ParseVistAObfuscatedString(VistAObfuscator.Obfuscate(GoodSecurityCodeStrings[i]));

				// if this succeeds, incoming string was good!
				Assert.IsNotNull(securityCode);

				Assert.AreEqual(GoodSecurityCodeStrings[i], securityCode.ToString());
			}
		}

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_ParseVistAObfuscatedString_Fail_1()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					ParseVistAObfuscatedString(null);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_ParseVistAObfuscatedString_Fail_2()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					ParseVistAObfuscatedString(String.Empty);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_ParseVistAObfuscatedString_Fail_3()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					ParseVistAObfuscatedString(GoodSecurityCodeStrings[1]);
		}

		[Test]
		public void Test_Parse_Pass()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(GoodSecurityCodeStrings[0]);
			Assert.IsNotNull(securityCode);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_1()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(BadSecurityCodeStrings[0]);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_2()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(BadSecurityCodeStrings[1]);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_3()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(BadSecurityCodeStrings[2]);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_4()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(BadSecurityCodeStrings[3]);
		}

		[Test]
		[ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_5()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(BadSecurityCodeStrings[4]);
		}

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_Parse_Fail_6()
		{
			VistASecurityCode securityCode = VistASecurityCode.
					Parse(BadSecurityCodeStrings[5]);
		}
	}
}
