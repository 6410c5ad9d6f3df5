/*
 * Loads bitmaps and icons from resources embedded in the running assembly, both through one lookup
 * by exact manifest name.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace NAnt.WinForm.Utils
{
	/// <summary>
	/// Pictures embedded in the program under their plain names ("ProgressBar", "MainForm").
	/// </summary>
	public sealed class ResourceUtils
	{
		private ResourceUtils() {}

		public static Bitmap GetBitmap(string name)
		{
			return new Bitmap(GetStream(name));
		}

		public static Icon GetIcon(string name)
		{
			return new Icon(GetStream(name));
		}

		private static Stream GetStream(string name)
		{
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
			// GetManifestResourceStream gives null for an unknown name; failing here names the
			// missing resource.
			if (stream == null)
				throw new FileNotFoundException("The program holds no resource " + name);
			return stream;
		}
	}
}
