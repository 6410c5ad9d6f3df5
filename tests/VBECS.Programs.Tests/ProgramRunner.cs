using System;
using System.Diagnostics;
using System.IO;

namespace renrelio.vbecs.Programs.Tests
{
	/// <summary>
	/// Starts one of the built programs under Mono, as its README command does, and
	/// collects what it prints.
	/// </summary>
	internal static class ProgramRunner
	{
		/// <summary>
		/// Full path of a program copied beside the test assembly.
		/// </summary>
		public static string PathOf(string exeName)
		{
			return Path.Combine(Path.GetDirectoryName(typeof(ProgramRunner).Assembly.Location), exeName);
		}

		/// <summary>
		/// Runs the program with MONO_IOMAP=all, feeds it the given standard input and returns
		/// its exit code; the printed text comes back in output.
		/// </summary>
		public static int Run(string exeName, string workingDirectory, string input, out string output)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + PathOf(exeName) + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.WorkingDirectory = workingDirectory;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(info))
			{
				process.StandardInput.Write(input);
				process.StandardInput.Close();
				output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				if (!process.WaitForExit(60000))
				{
					process.Kill();
					throw new TimeoutException(exeName + " did not end");
				}
				return process.ExitCode;
			}
		}
	}
}
