/*
 * Checks how the XML settings reader resolves values. Before each test a temporary settings file
 * with two application sections is written, and it is deleted afterwards. A reader aimed at one
 * section is built through its non-public constructor and property setters, then reads values by
 * key and converts them to the requested type.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renrelio.vbecs.Common.Configuration;

namespace renrelio.vbecs.Common.Tests
{
	[TestFixture]
	public class AppSettingsReaderXmlTest
	{
		private string _file;

		[SetUp]
		public void SetUp()
		{
			// A new Guid in the name gives each test its own file.
			_file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(_file,
				"<settings>\n" +
				"  <application name=\"VBECS\">\n" +
				"    <add key=\"Plain\" value=\"None\" />\n" +
				"    <add key=\"Null\" value=\"(None)\" />\n" +
				"    <add key=\"Nested\" value=\"((None))\" />\n" +
				"    <add key=\"Short\" value=\"(No)\" />\n" +
				"    <add key=\"Empty\" value=\"()\" />\n" +
				"    <add key=\"Timeout\" value=\"1.5\" />\n" +
				"  </application>\n" +
				"  <application name=\"Other\">\n" +
				"    <add key=\"OnlyOther\" value=\"x\" />\n" +
				"  </application>\n" +
				"</settings>\n");
		}

		[TearDown]
		public void TearDown()
		{
			File.Delete(_file);
		}

		/// <summary>
		/// The reader's constructor and setters are internal to VBECS.Common, as its factory made it.
		/// </summary>
		private AppSettingsReaderXml CreateReader(string appName)
		{
			// The true argument lets Activator use the non-public parameterless constructor.
			AppSettingsReaderXml reader = (AppSettingsReaderXml)Activator.CreateInstance(typeof(AppSettingsReaderXml), true);
			typeof(AppSettingsReaderXml).GetProperty("AppName").SetValue(reader, appName);
			// DataSourceString is the path of the settings file the reader opens.
			typeof(AppSettingsReaderXml).GetProperty("DataSourceString").SetValue(reader, _file);
			return reader;
		}

		[Test]
		public void NoneInBracketsReadsAsNullAndOtherTextAsItself()
		{
			AppSettingsReaderXml reader = CreateReader("VBECS");

			Assert.AreEqual("None", reader.GetValue<string>("Plain"));
			// Only the exact text (None) reads as null; doubled brackets lose one pair, and other
			// bracketed text such as (No) or () comes back unchanged.
			Assert.IsNull(reader.GetValue<string>("Null"));
			Assert.AreEqual("(None)", reader.GetValue<string>("Nested"));
			Assert.AreEqual("(No)", reader.GetValue<string>("Short"));
			Assert.AreEqual("()", reader.GetValue<string>("Empty"));
			// Other types are converted from the stored text, so "1.5" reads as the double 1.5.
			Assert.AreEqual(1.5, reader.GetValue<double>("Timeout"));
		}

		[Test]
		public void KeysOfOtherApplicationsAndBadValuesAreRefused()
		{
			AppSettingsReaderXml reader = CreateReader("VBECS");

			// A key found only under another application's section counts as absent and throws
			// ArgumentException.
			Assert.Throws<ArgumentException>(delegate { reader.GetValue<string>("OnlyOther"); });
			// Text that cannot be converted to the requested type throws
			// InvalidOperationException.
			Assert.Throws<InvalidOperationException>(delegate { reader.GetValue<int>("Plain"); });
		}
	}
}
