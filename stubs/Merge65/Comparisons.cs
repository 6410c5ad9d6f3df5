// Stand-in for Araxis Merge's comparisons (Merge65): the work they do, done plainly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Merge65
{
	/// <summary>
	/// Compares two text files line by line (longest common subsequence) and reports the lines
	/// that only one of them has.
	/// </summary>
	public class FileComparison : IFileComparison
	{
		private string _file1;
		private string _file2;
		private List<string> _differences = new List<string>();

		/// <summary>
		/// file3 is ignored, so no three-way comparison is made, unlike Araxis Merge, which
		/// compares three files when a third is given.
		/// </summary>
		public void Compare(object file1, object file2, object file3)
		{
			_file1 = (string)file1;
			_file2 = (string)file2;
			string[] a = File.ReadAllLines(_file1);
			string[] b = File.ReadAllLines(_file2);

			int[,] common = new int[a.Length + 1, b.Length + 1];
			for (int i = a.Length - 1; i >= 0; i--)
				for (int j = b.Length - 1; j >= 0; j--)
					common[i, j] = a[i] == b[j] ? common[i + 1, j + 1] + 1 : Math.Max(common[i + 1, j], common[i, j + 1]);

			_differences = new List<string>();
			int x = 0, y = 0;
			while (x < a.Length || y < b.Length)
			{
				if (x < a.Length && y < b.Length && a[x] == b[y])
				{
					x++;
					y++;
				}
				else if (y == b.Length || (x < a.Length && common[x + 1, y] >= common[x, y + 1]))
					_differences.Add(string.Format("- {0}: {1}", x + 1, a[x++]));
				else
					_differences.Add(string.Format("+ {0}: {1}", y + 1, b[y++]));
			}
		}

		/// <summary>
		/// type and lineEndings are ignored and the same HTML is written every time, unlike Araxis
		/// Merge, which writes its report in the type it is asked for.
		/// </summary>
		public void Report(string type, LineEndingStyle lineEndings, string reportFile)
		{
			HtmlReport.Write(reportFile, "File comparison", _file1, _file2, _differences);
		}
	}

	/// <summary>
	/// Compares two folders by file names and contents on a worker thread and raises
	/// ComparisonComplete; clTopLevelFilesOnly set to 1 leaves subfolders out.
	/// </summary>
	public class FolderComparison : IFolderComparison
	{
		private readonly Preferences _preferences;
		private readonly Filters _filters = new Filters();
		private string _folder1;
		private string _folder2;
		private List<string> _differences = new List<string>();

		public FolderComparison(Preferences preferences)
		{
			_preferences = preferences;
		}

		public event ComparisonCompleteEventHandler ComparisonComplete;

		public Filters Filters
		{
			get { return _filters; }
		}

		public void Compare(object folder1, object folder2, object folder3)
		{
			_folder1 = (string)folder1;
			_folder2 = (string)folder2;
			SearchOption depth = _preferences.Longs["clTopLevelFilesOnly"] == 1 ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
			new Thread(delegate()
			{
				FolderComparisonResult result = FolderComparisonResult.fcrComplete;
				try
				{
					_differences = CompareFolders(depth);
				}
				catch (IOException)
				{
					result = FolderComparisonResult.fcrFailed;
				}
				if (ComparisonComplete != null)
					ComparisonComplete(result);
			}).Start();
		}

		private List<string> CompareFolders(SearchOption depth)
		{
			Dictionary<string, string> left = Files(_folder1, depth);
			Dictionary<string, string> right = Files(_folder2, depth);
			List<string> differences = new List<string>();
			foreach (string name in left.Keys.Union(right.Keys).OrderBy(n => n, StringComparer.Ordinal))
			{
				if (!right.ContainsKey(name))
					differences.Add("only in the first folder: " + name);
				else if (!left.ContainsKey(name))
					differences.Add("only in the second folder: " + name);
				else if (!File.ReadAllBytes(left[name]).SequenceEqual(File.ReadAllBytes(right[name])))
					differences.Add("different: " + name);
			}
			return differences;
		}

		private static Dictionary<string, string> Files(string folder, SearchOption depth)
		{
			string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Directory.GetFiles(folder, "*", depth).ToDictionary(f => Path.GetFullPath(f).Substring(root.Length), f => f);
		}

		public void Report(string type, LineEndingStyle lineEndings, string reportFile)
		{
			HtmlReport.Write(reportFile, "Folder comparison", _folder1, _folder2, _differences);
		}
	}

	internal static class HtmlReport
	{
		public static void Write(string reportFile, string title, string first, string second, List<string> differences)
		{
			StringBuilder html = new StringBuilder();
			html.AppendFormat("<html><head><title>{0}</title></head><body>\n<h1>{0}</h1>\n", title);
			html.AppendFormat("<p>{0}<br/>{1}</p>\n", WebUtility.HtmlEncode(first), WebUtility.HtmlEncode(second));
			html.AppendFormat("<p>{0} difference(s)</p>\n<pre>\n", differences.Count);
			foreach (string line in differences)
				html.AppendLine(WebUtility.HtmlEncode(line));
			html.Append("</pre>\n</body></html>\n");
			File.WriteAllText(reportFile, html.ToString());
		}
	}
}
