// Stand-in for VistA's VistALink listener: the console program that starts VistAServer.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;

namespace VistA
{
	internal class Program
	{
		/// <summary>
		/// VistA.exe [port]: serves until the process ends. The port, the address and the one
		/// user's codes and DUZ come from VistA.exe.config; a port given here wins.
		/// </summary>
		private static void Main(string[] args)
		{
			int port = Int32.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
			VistAServer server = new VistAServer(
				IPAddress.Parse(ConfigurationManager.AppSettings["ListenAddress"]), port,
				new VistAData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vista-data.xml")),
				ConfigurationManager.AppSettings["AccessCode"],
				ConfigurationManager.AppSettings["VerifyCode"],
				ConfigurationManager.AppSettings["UserDuz"]);
			server.Start();
			Console.WriteLine("VistA stand-in listening on " + ConfigurationManager.AppSettings["ListenAddress"] + ":" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
