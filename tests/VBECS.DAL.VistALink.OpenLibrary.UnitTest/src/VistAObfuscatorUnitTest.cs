using System;
using System.Text;

using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// This class is a sample unit test fixture for the VistAObfuscator library.
	/// </summary>
	[TestFixture]
	public class VistAObfuscatorUnitTest
	{
		private const int EOTCharCode = 4;
		private const string MadeUpBadObfuscatedString =
			"AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
		private static readonly string testTextBlock;

		static VistAObfuscatorUnitTest()
		{
			// sb is of testable characters ( alphanumeric + punctuation (except for EOT char) )
			StringBuilder sb = new StringBuilder();
			// Only ASCII letters, digits and punctuation are kept, so control characters,
			// including code 4, never reach the round-trip test.
			for (int i=0; i < 128; i++) // just ASCII chars
			{
				char nextChar = Convert.ToChar(i);
				if (char.IsLetterOrDigit(nextChar) || char.IsPunctuation(nextChar))
					sb.Append(nextChar);
			}
			testTextBlock = sb.ToString();
		}


		#region "Obfuscate Tests"

		[Test]
		public void Test_Obfuscate_Pass()
		{
			string result = VistAObfuscator.Obfuscate(testTextBlock);
			Assert.IsNotNull(result);
			Assert.IsTrue(result != testTextBlock);

			result = VistAObfuscator.Obfuscate(String.Empty);
			Assert.IsNotNull(result);
			Assert.IsTrue(result != String.Empty);
		}

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_Obfuscate_Fail1()
		{
			VistAObfuscator.Obfuscate(null);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Obfuscate_Fail2()
		{
			VistAObfuscator.Obfuscate(Convert.ToChar(EOTCharCode).ToString());
		}


		#endregion

		#region "Deobfuscate Tests"

		[Test]
		public void Test_Deobfuscate_Pass()
		{
			// The round trip must return exactly the original text, and the second round trip
			// checks this for the empty string.
			string result = VistAObfuscator.Deobfuscate(VistAObfuscator.Obfuscate(testTextBlock));
			Assert.IsNotNull(result);
			Assert.AreEqual(testTextBlock, result);

			result = VistAObfuscator.Deobfuscate(VistAObfuscator.Obfuscate(String.Empty));
			Assert.IsNotNull(result);
			Assert.AreEqual(String.Empty, result);
		}


		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_Deobfuscate_Fail1()
		{
			VistAObfuscator.Deobfuscate(null);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Deobfuscate_Fail2()
		{
			VistAObfuscator.Deobfuscate(String.Empty);
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void Test_Deobfuscate_Fail3()
		{
			VistAObfuscator.Deobfuscate(MadeUpBadObfuscatedString);
		}


		#endregion
	}
}
