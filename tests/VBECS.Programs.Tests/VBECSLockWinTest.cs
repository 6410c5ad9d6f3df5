using System.IO;
using NUnit.Framework;

namespace renrelio.vbecs.Programs.Tests
{
	/// <summary>
	/// VBECSLockWin's lock needs Windows kernel mutexes, so under Mono it takes its own failure path.
	/// </summary>
	[TestFixture]
	public class VBECSLockWinTest
	{
		[Test]
		public void LockFailureWritesMinusOneBesideTheExe()
		{
			string exitCodeLog = Path.Combine(Path.GetDirectoryName(ProgramRunner.PathOf("VBECSLockWin.exe")), "ExitCode.Log");
			File.Delete(exitCodeLog);

			string output;
			int exitCode = ProgramRunner.Run("VBECSLockWin.exe", Path.GetTempPath(), string.Empty, out output);

			Assert.AreEqual(255, exitCode, output);
			Assert.AreEqual("-1", File.ReadAllText(exitCodeLog));
		}
	}
}
