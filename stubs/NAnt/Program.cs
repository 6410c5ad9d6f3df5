// Stand-in for NAnt's console program (NAnt.exe): hands the command line to the NAnt.Core
// stand-in's ConsoleDriver.
namespace NAnt.Console
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			return NAnt.Core.ConsoleDriver.Main(args);
		}
	}
}
