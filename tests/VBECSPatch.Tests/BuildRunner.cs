using System;
using System.Collections.Generic;
using System.IO;
using NAnt.Core;

namespace VBECSPatch.Tests
{
	/// <summary>
	/// Writes build files into a temporary folder and runs them through the NAnt host, recording
	/// what the build tells its listeners.
	/// </summary>
	internal sealed class BuildRunner : IBuildListener, IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		public readonly List<string> Messages = new List<string>();
		public readonly List<Task> FinishedTasks = new List<Task>();
		public Exception Failure;

		public BuildRunner()
		{
			Directory.CreateDirectory(Folder);
		}

		/// <summary>
		/// Writes a build file that loads the VBECSPatch tasks before the given content.
		/// </summary>
		public string WriteBuildFile(string name, string content)
		{
			string tasks = typeof(VBECSPatch.Tasks.CopyXMLTask).Assembly.Location;
			return WriteFile(name, "<project default='run'><loadtasks assembly='" + tasks + "' />" + content + "</project>");
		}

		public string WriteFile(string name, string content)
		{
			string path = Path.Combine(Folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, content);
			return path;
		}

		public bool Run(string buildFile)
		{
			Project project = new Project(buildFile);
			project.BuildListeners.Add(this);
			return project.Run(null);
		}

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}

		public void BuildStarted(object sender, BuildEventArgs e) { }
		public void BuildFinished(object sender, BuildEventArgs e) { Failure = e.Exception; }
		public void TargetStarted(object sender, BuildEventArgs e) { }
		public void TargetFinished(object sender, BuildEventArgs e) { }
		public void TaskStarted(object sender, BuildEventArgs e) { }
		public void TaskFinished(object sender, BuildEventArgs e) { FinishedTasks.Add(e.Task); }
		public void MessageLogged(object sender, BuildEventArgs e) { Messages.Add(e.Message); }
	}
}
