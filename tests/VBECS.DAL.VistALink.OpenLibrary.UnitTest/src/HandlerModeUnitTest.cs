/*
 * Round-trips each known handler mode name through HandlerMode.Parse and ToString, and checks that
 * Parse rejects null and unknown text.
 */
using System;
using NUnit.Framework;


namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	[TestFixture]
	public class HandlerModeUnitTest
	{
		private static readonly string[] TestHandlerModes = new string[] {
			"singleton",
			"single call"
		};

		[Test]
		public void Test_Parse_and_ToString_Pass()
		{
			foreach (string modeString in TestHandlerModes)
				CreateFromStringAndVerify(modeString);
		}

		private void CreateFromStringAndVerify(string HandlerModeString)
		{
			HandlerMode newHandlerMode = HandlerMode.Parse(HandlerModeString);
			Assert.IsNotNull(newHandlerMode);
			Assert.AreEqual(newHandlerMode.ToString(), newHandlerMode.ToString());
			// The parsed mode must print back as exactly the input text, so "single call" keeps
			// its space and lower case.
			Assert.AreEqual(HandlerModeString, newHandlerMode.ToString());
		}

		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Test_Parse_Fail_1()
		{
			HandlerMode.Parse(null);
		}

		[Test, ExpectedException(typeof(StringParseException))]
		public void Test_Parse_Fail_2()
		{
			// A fresh Guid string matches no mode name, so Parse must throw StringParseException.
			HandlerMode.Parse(Guid.NewGuid().ToString());
		}
	}
}
