/*
 * Tests MergeTask objects built from XML elements against a fresh temporary folder tree in which
 * left and right copies of a.txt differ only on their second line and deep.txt exists only under
 * left/sub. Each test runs a file or folder compare with basedir set to that folder and reads the
 * text of report.html. SetUp opens the Araxis application through BaseMergeTask, and TearDown
 * closes it before deleting the folder. The last test checks the ApplicationException messages the
 * MergeTask constructor gives for an unknown root element or missing parts.
 */
using System;
using System.IO;
using System.Xml;
using NUnit.Framework;

namespace AraxisAutoMergeLib.Tests
{
	[TestFixture]
	public class MergeTaskTest
	{
		private string _dir;

		[SetUp]
		public void SetUp()
		{
			// A GUID name keeps runs apart, and TearDown removes the whole tree recursively.
			_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(_dir, "left", "sub"));
			Directory.CreateDirectory(Path.Combine(_dir, "right", "sub"));
			File.WriteAllText(Path.Combine(_dir, "left", "a.txt"), "one\ntwo\nthree\n");
			File.WriteAllText(Path.Combine(_dir, "right", "a.txt"), "one\n2\nthree\n");
			File.WriteAllText(Path.Combine(_dir, "left", "sub", "deep.txt"), "x\n");
			BaseMergeTask.InitAraxisApplication();
		}

		[TearDown]
		public void TearDown()
		{
			BaseMergeTask.CloseAraxisApplication();
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// The MergeTask constructor is what checks the element, so calling this alone can throw,
		/// which the refusal test relies on.
		/// </summary>
		private MergeTask Task(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return new MergeTask(doc.DocumentElement);
		}

		private string Report()
		{
			return File.ReadAllText(Path.Combine(_dir, "report.html"));
		}

		[Test]
		public void FileCompareReportNamesTheDifference()
		{
			Task("<FileCompareTask basedir='" + _dir + "'><SourceFile>left/a.txt</SourceFile><TargetFile>right/a.txt</TargetFile><ReportFile>report.html</ReportFile></FileCompareTask>").Execute();

			StringAssert.Contains("- 2: two", Report());
			StringAssert.Contains("+ 2: 2", Report());
			StringAssert.DoesNotContain("one", Report());
		}

		[Test]
		public void FolderCompareHonoursTopLevelFilesOnly()
		{
			string folders = "<SourceFolder>left</SourceFolder><TargetFolder>right</TargetFolder><ReportFile>report.html</ReportFile></FolderCompareTask>";

			Task("<FolderCompareTask basedir='" + _dir + "' TopLevelFilesOnly='True'>" + folders).Execute();
			StringAssert.Contains("different: a.txt", Report());
			StringAssert.DoesNotContain("deep.txt", Report());

			// With TopLevelFilesOnly False, left/sub/deep.txt is compared too and reported with a
			// relative path that uses the platform's separator.
			Task("<FolderCompareTask basedir='" + _dir + "' TopLevelFilesOnly='False'>" + folders).Execute();
			StringAssert.Contains("only in the first folder: sub" + Path.DirectorySeparatorChar + "deep.txt", Report());
		}

		[Test]
		public void UnknownNodesAndMissingPartsAreRefused()
		{
			ApplicationException xcp = Assert.Throws<ApplicationException>(delegate { Task("<DiffTask/>"); });
			Assert.AreEqual("Unsupported input comporison type [DiffTask]", xcp.Message);

			// The element also lacks TargetFile, yet the message names ReportFile, so the
			// ReportFile check is the one reached here.
			xcp = Assert.Throws<ApplicationException>(delegate { Task("<FileCompareTask><SourceFile>a</SourceFile></FileCompareTask>"); });
			Assert.AreEqual("No ReportFile was specified", xcp.Message);

			// The folder "nowhere" does not exist under basedir, and only the message's prefix is
			// checked.
			xcp = Assert.Throws<ApplicationException>(delegate { Task("<FolderCompareTask basedir='" + _dir + "'><SourceFolder>nowhere</SourceFolder><ReportFile>r.html</ReportFile></FolderCompareTask>"); });
			StringAssert.StartsWith("SourceFolder [", xcp.Message);
		}
	}
}
