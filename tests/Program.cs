using System;
using System.IO;
using System.Xml;

namespace App.Core.Tests
{
	/// <summary>
	/// Runs NUnit's console runner in this process, so that Application.StartupPath is this folder.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			string result = Path.Combine(folder, "TestResult.xml");
			// Four fixed runner options come first, then the caller's arguments. For example, two
			// arguments make six entries.
			string[] runnerArgs = new string[args.Length + 4];
			runnerArgs[0] = typeof(Program).Assembly.Location;
			runnerArgs[1] = "-domain:None";
			runnerArgs[2] = "-nothread";
			runnerArgs[3] = "-xml:" + result;
			args.CopyTo(runnerArgs, 4);
			// An old result file could otherwise be read if the runner writes none.
			File.Delete(result);
			// as .NET under a debugger: a control touched from a worker thread throws
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
			int code = NUnit.ConsoleRunner.Runner.Main(runnerArgs);
			if (!File.Exists(result))
			{
				return 1;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(result);
			int passed = doc.SelectNodes("//test-case[@executed='True' and @success='True']").Count;
			int failed = doc.SelectNodes("//test-case[@executed='True' and @success='False']").Count;
			Console.WriteLine("{0} passed, {1} failed", passed, failed);
			// Exit code 0 only when the runner succeeded, nothing failed and at least one test
			// ran. An empty run counts as failed.
			return code == 0 && failed == 0 && passed > 0 ? 0 : 1;
		}
	}
}
