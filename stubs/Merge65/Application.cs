// Stand-in for Araxis Merge's automation objects (COM, Merge65): the application with its
// preferences, a file comparison and a folder comparison, doing the comparisons itself and
// writing plain HTML reports. It is not Araxis Merge and shows no window.
using System;
using System.Collections.Generic;

namespace Merge65
{
	public enum LineEndingStyle
	{
		lesCurrent,
		lesWindows,
		lesUnix
	}

	public enum FolderComparisonResult
	{
		fcrComplete,
		fcrFailed
	}

	public delegate void ComparisonCompleteEventHandler(FolderComparisonResult nResult);

	public interface IApplication
	{
		Preferences Preferences { get; }
		IFileComparison FileComparison { get; }
		IFolderComparison FolderComparison { get; }
		void Close();
	}

	public interface IFileComparison
	{
		void Compare(object file1, object file2, object file3);
		void Report(string type, LineEndingStyle lineEndings, string reportFile);
	}

	public interface IFolderComparison
	{
		event ComparisonCompleteEventHandler ComparisonComplete;
		Filters Filters { get; }
		void Compare(object folder1, object folder2, object folder3);
		void Report(string type, LineEndingStyle lineEndings, string reportFile);
	}

	/// <summary>
	/// The application: one file and one folder comparison that read its preferences.
	/// </summary>
	public class ApplicationClass : IApplication
	{
		private readonly Preferences _preferences = new Preferences();
		private readonly FileComparison _fileComparison = new FileComparison();
		private readonly FolderComparison _folderComparison;

		public ApplicationClass()
		{
			_folderComparison = new FolderComparison(_preferences);
		}

		public Preferences Preferences
		{
			get { return _preferences; }
		}

		public IFileComparison FileComparison
		{
			get { return _fileComparison; }
		}

		public IFolderComparison FolderComparison
		{
			get { return _folderComparison; }
		}

		public void Close()
		{
		}
	}

	public class Preferences
	{
		private readonly Longs _longs = new Longs();

		public Longs Longs
		{
			get { return _longs; }
		}
	}

	/// <summary>
	/// Numeric preferences by name; an unset one reads 0.
	/// </summary>
	public class Longs
	{
		private readonly Dictionary<string, int> _values = new Dictionary<string, int>();

		public int this[string name]
		{
			get
			{
				int value;
				return _values.TryGetValue(name, out value) ? value : 0;
			}
			set { _values[name] = value; }
		}

		public void Set(string name, int value)
		{
			this[name] = value;
		}
	}

	public class Filter
	{
		public Filter(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>
	/// The folder comparison filters; "Default" (compare every file) is the one there is.
	/// </summary>
	public class Filters
	{
		private readonly List<Filter> _filters = new List<Filter> { new Filter("Default") };

		public int Count
		{
			get { return _filters.Count; }
		}

		public Filter this[int index]
		{
			get { return _filters[index]; }
		}

		public int Active { get; private set; }

		public void MakeActive(int index)
		{
			if (index < 0 || index >= _filters.Count)
				throw new ArgumentOutOfRangeException("index");
			Active = index;
		}
	}
}
