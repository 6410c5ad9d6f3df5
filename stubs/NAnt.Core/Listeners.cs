// Stand-in for NAnt's build events (NAnt.Core): what listeners and loggers are told, and the
// default console logger. Written from the project's callers.
using System;
using System.IO;

namespace NAnt.Core
{
	public class BuildEventArgs : EventArgs
	{
		public BuildEventArgs(Project project)
		{
			Project = project;
			MessageLevel = Level.Info;
		}

		public Project Project { get; private set; }

		public Target Target { get; set; }

		public Task Task { get; set; }

		public string Message { get; set; }

		public Level MessageLevel { get; set; }

		/// <summary>
		/// The failure that ended the build, target or task; null where it succeeded.
		/// </summary>
		public Exception Exception { get; set; }
	}

	public interface IBuildListener
	{
		void BuildStarted(object sender, BuildEventArgs e);
		void BuildFinished(object sender, BuildEventArgs e);
		void TargetStarted(object sender, BuildEventArgs e);
		void TargetFinished(object sender, BuildEventArgs e);
		void TaskStarted(object sender, BuildEventArgs e);
		void TaskFinished(object sender, BuildEventArgs e);
		void MessageLogged(object sender, BuildEventArgs e);
	}

	/// <summary>
	/// A listener that writes the build's log.
	/// </summary>
	public interface IBuildLogger : IBuildListener
	{
		Level Threshold { get; set; }
		TextWriter OutputWriter { get; set; }
		void Flush();
	}

	/// <summary>
	/// Writes targets, task messages at or above the threshold, and the outcome.
	/// </summary>
	public class DefaultLogger : IBuildLogger
	{
		private DateTime _startTime = DateTime.Now;

		public DefaultLogger()
		{
			Threshold = Level.Info;
			OutputWriter = Console.Out;
		}

		public Level Threshold { get; set; }

		public TextWriter OutputWriter { get; set; }

		public virtual void BuildStarted(object sender, BuildEventArgs e)
		{
			_startTime = DateTime.Now;
			Write(Level.Info, "Buildfile: " + e.Project.BuildFile);
		}

		public virtual void BuildFinished(object sender, BuildEventArgs e)
		{
			if (e.Exception == null)
				Write(Level.Info, Environment.NewLine + "BUILD SUCCEEDED");
			else
				Write(Level.Error, Environment.NewLine + "BUILD FAILED" + Environment.NewLine + Environment.NewLine + e.Exception.Message);
			Write(Level.Error, Environment.NewLine + String.Format("Total time: {0:0.0} seconds.", (DateTime.Now - _startTime).TotalSeconds));
			Flush();
		}

		public virtual void TargetStarted(object sender, BuildEventArgs e)
		{
			Write(Level.Info, Environment.NewLine + e.Target.Name + ":");
		}

		public virtual void TargetFinished(object sender, BuildEventArgs e)
		{
		}

		public virtual void TaskStarted(object sender, BuildEventArgs e)
		{
		}

		public virtual void TaskFinished(object sender, BuildEventArgs e)
		{
		}

		public virtual void MessageLogged(object sender, BuildEventArgs e)
		{
			Write(e.MessageLevel, e.Task == null ? e.Message : String.Format("[{0}] {1}", e.Task.Name, e.Message));
		}

		public virtual void Flush()
		{
			OutputWriter.Flush();
		}

		private void Write(Level level, string message)
		{
			if (level >= Threshold)
				OutputWriter.WriteLine(message);
		}
	}
}
