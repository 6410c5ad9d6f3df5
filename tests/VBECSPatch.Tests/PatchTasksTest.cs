/*
 * Runs the VBECSPatch NAnt tasks and functions through real build files. Each test gets a fresh
 * BuildRunner, whose temporary folder holds the build files and test data and is deleted in
 * TearDown. Results are read from what the runner recorded: the build's return value, its Failure
 * exception, logged messages and finished tasks. Relative paths in the build files resolve against
 * that folder, where the build files are written.
 */
using System.IO;
using NAnt.Core.Tasks;
using NUnit.Framework;

namespace VBECSPatch.Tests
{
	[TestFixture]
	public class PatchTasksTest
	{
		private BuildRunner _runner;

		[SetUp]
		public void SetUp()
		{
			// A new runner per test gives each test its own folder, so files written by one test
			// never reach another.
			_runner = new BuildRunner();
		}

		[TearDown]
		public void TearDown()
		{
			// Deletes the folder recursively, together with everything the build created in it.
			_runner.Dispose();
		}

		[Test]
		public void CopyXmlCopiesEachListedFileBelowItsDirOverwriting()
		{
			_runner.WriteFile("from/a.config", "new a");
			_runner.WriteFile("from/b.txt", "new b");
			_runner.WriteFile("to/bin/a.config", "old a");
			// The list gives each file a name and a dir below todir. a.config already exists at
			// its target, to show overwriting. docs/patch does not exist yet, so the task has to
			// create it.
			_runner.WriteFile("files.xml", "<files><file><name>a.config</name><dir>bin</dir></file><file><name>b.txt</name><dir>docs/patch</dir></file></files>");

			// Failure is appended as the assertion message, so a failed build shows its exception.
			Assert.IsTrue(_runner.Run(_runner.WriteBuildFile("copy.build",
				"<target name='run'><CopyXML xmlfile='files.xml' fromdir='from' todir='to' /></target>")), "" + _runner.Failure);

			Assert.AreEqual("new a", File.ReadAllText(Path.Combine(_runner.Folder, "to/bin/a.config")));
			Assert.AreEqual("new b", File.ReadAllText(Path.Combine(_runner.Folder, "to/docs/patch/b.txt")));
		}

		[Test]
		public void CopyXmlFailsWithItsCodeWhenTheListIsMissing()
		{
			Assert.IsFalse(_runner.Run(_runner.WriteBuildFile("copy.build",
				"<target name='run'><CopyXML xmlfile='nofiles.xml' fromdir='.' todir='to' /></target>")));
			// The message holds the full path under the runner's folder, so CopyXML resolves
			// xmlfile against the project folder before reporting it.
			StringAssert.Contains("The file list [" + Path.Combine(_runner.Folder, "nofiles.xml") + "] does not exist.", _runner.Failure.Message);
		}

		[Test]
		public void ResourcesAreResolvedAndAMissingOneFailsTheCheck()
		{
			// The named group res picks Code_ plus digits out of square brackets. The &lt; and
			// &gt; escapes are needed because the pattern sits inside an XML attribute.
			Assert.IsTrue(_runner.Run(_runner.WriteBuildFile("res.build",
				"<target name='run'>" +
				"<echo message=\"${resources::resolve-resources('Known: [Code_1012]', '\\[(?&lt;res&gt;Code_\\d+)\\]')}\" />" +
				"<echo message=\"${resources::check-resources('[Code_1013]', '\\[(?&lt;res&gt;Code_\\d+)\\]')}\" />" +
				"</target>")), "" + _runner.Failure);
			// resolve-resources swaps [Code_1012] for its resource text and leaves the text's {0}
			// placeholder unformatted.
			CollectionAssert.Contains(_runner.Messages, "Known: Cluster resource [{0}] already exists; nothing is created.");
			CollectionAssert.Contains(_runner.Messages, "OK");

			// Code_9999 has no resource, so check-resources fails the build instead of returning
			// OK.
			Assert.IsFalse(_runner.Run(_runner.WriteBuildFile("missing.build",
				"<target name='run'><echo message=\"${resources::check-resources('[Code_9999]', '\\[(?&lt;res&gt;Code_\\d+)\\]')}\" /></target>")));
			StringAssert.Contains("Resource [Code_9999] is missing or empty.", _runner.Failure.Message);
		}

		/// <summary>
		/// node.build echoes the node property, so each node build logs a patching line naming the
		/// node it ran for. nodeProperties lets each test choose which node properties the outer
		/// project defines.
		/// </summary>
		private string ClusterNantBuild(string nodeProperties)
		{
			_runner.WriteFile("node.build", "<project default='patch'><target name='patch'><echo message='patching ${node}' /></target></project>");
			return _runner.WriteBuildFile("cluster.build", nodeProperties +
				"<target name='run'><ClusterNant buildfile='node.build' target='patch' NodeProperty='node'>" +
				"<properties><property name='node' value='none' /></properties></ClusterNant></target>");
		}

		[Test]
		public void ClusterNantBuildsThePassiveNodeThenTheActiveOne()
		{
			Assert.IsTrue(_runner.Run(ClusterNantBuild(
				"<property name='VBECS.Patch.PassiveNode' value='NODEB' /><property name='VBECS.Patch.ActiveNode' value='NODEA' />")), "" + _runner.Failure);

			// Order matters here: the passive node NODEB must be built before the active node
			// NODEA.
			CollectionAssert.AreEqual(new string[] { "patching NODEB", "patching NODEA" }, _runner.Messages.FindAll(m => m.StartsWith("patching")));
			// The finished ClusterNant task is found by name and cast to NAntTask, so its override
			// properties can be read.
			NAntTask clusterNant = (NAntTask)_runner.FinishedTasks.Find(t => t.Name == "ClusterNant");
			// The node property's override is reused, not added again.
			Assert.AreEqual(1, clusterNant.OverrideProperties.Count);
		}

		[Test]
		public void ClusterNantWithoutAnActiveNodeFailsWithItsCode()
		{
			// Only the passive node is set, so its build runs before the missing active node fails
			// the task.
			Assert.IsFalse(_runner.Run(ClusterNantBuild("<property name='VBECS.Patch.PassiveNode' value='NODEB' />")));

			CollectionAssert.Contains(_runner.Messages, "patching NODEB");
			StringAssert.Contains("The active node property VBECS.Patch.ActiveNode is not set.", _runner.Failure.Message);
		}

		[Test]
		public void ClusterTaskWithoutAClusterEndsInItsBuildException()
		{
			// NOCLUSTER is expected not to name any cluster. The discovery failure reaches the
			// build as a BuildException.
			Assert.IsFalse(_runner.Run(_runner.WriteBuildFile("disc.build",
				"<target name='run'><ClusterDisc cluster='NOCLUSTER' active_node='active' passive_node='passive' /></target>")));

			Assert.IsInstanceOf(typeof(NAnt.Core.BuildException), _runner.Failure);
			StringAssert.Contains("Cluster discovery failed:", _runner.Failure.Message);
		}
	}
}
