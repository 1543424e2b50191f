/*
 * Lets the tests run the program's WinForms UI on the test thread with no person at the keyboard.
 * Ui answers message boxes and modal dialogs from two timers that tick whenever a modal loop or
 * Pump runs the message loop. Home resets and locates the program's settings and data. StandIn
 * starts helper server processes on free loopback ports. Controls, handlers and form internals are
 * reached by reflection through Field, Get, Call and Click. Ui.Start must run before a form opens
 * and Ui.Stop after the test; Messages, OnDialog and Answer are static and shared by every test,
 * and Start resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace App.Core.Tests
{
	/// <summary>
	/// Drives the program's forms: answers message boxes (first button) and modal dialogs,
	/// and reaches the forms' private controls and handlers.
	/// </summary>
	public static class Ui
	{
		/// <summary>
		/// The texts of answered message boxes, in the order they were answered; LastMessage reads
		/// the newest.
		/// </summary>
		public static List<string> Messages = new List<string>();
		/// <summary>
		/// Used once: HandleDialogs clears it before calling it, so each further dialog needs a new
		/// handler.
		/// </summary>
		public static Action<Form> OnDialog;
		/// <summary>
		/// The button the next message box is answered with; the ones after it get the first.
		/// </summary>
		public static int Answer;
		private static System.Windows.Forms.Timer[] timers;
		/// <summary>
		/// Includes private and static members, so designer-declared private controls and handlers
		/// can be reached.
		/// </summary>
		private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static void Start()
		{
			Messages.Clear();
			OnDialog = null;
			Answer = 0;
			// WinForms timers tick on this thread's message loop, so they fire only while a modal
			// dialog runs its loop or Pump calls DoEvents.
			timers = new System.Windows.Forms.Timer[] { new System.Windows.Forms.Timer(), new System.Windows.Forms.Timer() };
			timers[0].Tick += AnswerMessageBoxes;
			timers[1].Tick += HandleDialogs;
			foreach (System.Windows.Forms.Timer timer in timers)
			{
				timer.Interval = 50;
				timer.Start();
			}
		}

		public static void Stop()
		{
			foreach (System.Windows.Forms.Timer timer in timers)
			{
				timer.Stop();
				timer.Dispose();
			}
			// OpenForms is copied first because disposing a form removes it from the collection
			// being enumerated.
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				form.Dispose();
			}
		}

		private static bool IsMessageBox(Form form)
		{
			// Message boxes are recognised by their type name alone.
			return form.GetType().Name == "MessageBoxForm";
		}

		private static void AnswerMessageBoxes(object sender, EventArgs e)
		{
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (IsMessageBox(form))
				{
					// The box's text and buttons are read from private fields, and the button at
					// index Answer is clicked. For example, Answer = 1 clicks the second button
					// once, then resets to 0. Only one box is answered per tick.
					Messages.Add((string)Field(form, "msgbox_text"));
					((Button[])Field(form, "buttons"))[Answer].PerformClick();
					Answer = 0;
					return;
				}
			}
		}

		/// <summary>
		/// A separate timer: a message box that the handler brings up is answered by the other one.
		/// </summary>
		private static void HandleDialogs(object sender, EventArgs e)
		{
			// Does nothing while any message box is open, so a handler never acts on a dialog that
			// sits beneath a box.
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (IsMessageBox(form))
				{
					return;
				}
			}
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				// A dialog is handled only when it is modal and its Shown event has been raised,
				// so its controls exist. OnDialog is cleared before the call, so a handler that
				// pumps is not started again by a later tick.
				if (form.Modal && (bool)Field(form, "shown_raised") && OnDialog != null)
				{
					Action<Form> handler = OnDialog;
					OnDialog = null;
					handler(form);
				}
			}
		}

		public static string LastMessage
		{
			get { return Messages.Count == 0 ? string.Empty : Messages[Messages.Count - 1]; }
		}

		public static object Field(object target, string name)
		{
			// Walks up the base types because GetField does not return private fields declared in
			// a base class. Throws MissingFieldException, naming the runtime type, when no level
			// has the field.
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, All);
				if (field != null)
				{
					return field.GetValue(target);
				}
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		public static T Get<T>(object target, string name)
		{
			return (T)Field(target, name);
		}

		public static object Call(object target, string name, params object[] args)
		{
			try
			{
				// Unwraps the reflection wrapper so that tests see, and Assert.Throws matches, the
				// program's own exception type.
				return target.GetType().GetMethod(name, All).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Clicks a button or menu item the way the user does: its Click event, as the designer wired it.
		/// </summary>
		public static void Click(object form, string name)
		{
			object control = Field(form, name);
			// OnClick is looked up with an explicit EventArgs signature. Pumping afterwards lets
			// work posted by the handler, and any message box or dialog it raised, run before the
			// test checks results.
			control.GetType().GetMethod("OnClick", All, null, new Type[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
			Pump();
		}

		public static void Pump()
		{
			// Five rounds of DoEvents with 10 ms sleeps give timers and posted callbacks about 50
			// ms to run.
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Pumps until a worker thread's result shows, for 20 seconds at most; whether it did.
		/// </summary>
		public static bool WaitFor(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				Pump();
			}
			// done is read again after the loop, so a result that arrives right at the deadline
			// still counts.
			return done();
		}
	}

	/// <summary>
	/// The program's folder (this test folder, Application.StartupPath): its settings and data.
	/// </summary>
	public static class Home
	{
		public static readonly string Folder = Application.StartupPath;
		public static readonly string Config = Path.Combine(Folder, "CodePlus.exe.config");
		public static readonly string Data = Path.Combine(Folder, "Data");
		public static readonly string Catalog = Path.Combine(Data, "CodeCatalog.xml");

		/// <summary>
		/// No settings and no data, as on a first start; the registry key Windows always has.
		/// </summary>
		public static void Clean()
		{
			// File.Delete does nothing when the config is missing, but Directory.Delete needs the
			// existence check.
			File.Delete(Config);
			if (Directory.Exists(Data))
			{
				Directory.Delete(Data, true);
			}
			Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings").Close();
		}

		public static void Set(string key, string value)
		{
			if (!File.Exists(Config))
			{
				// After Clean the config is gone, so the default one is written before the key is
				// set.
				AppConfig.WriteDefaultConfig();
			}
			AppConfig.SetConfigValue(key, value);
		}

		public static MainForm OpenMain()
		{
			MainForm form = new MainForm();
			form.Show();
			// Pumping after Show lets the form's load-time work run before the test reads its
			// controls.
			Ui.Pump();
			return form;
		}
	}

	/// <summary>
	/// A stand-in (or tinyproxy) run as its own process on a free loopback port.
	/// </summary>
	public class StandIn : IDisposable
	{
		/// <summary>
		/// Two levels above the test binaries' folder; the stubs folder is looked for here.
		/// </summary>
		public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
		public int Port;
		public string Folder;
		private Process process;

		private StandIn(string program, string arguments, int port, string folder)
		{
			this.Port = port;
			this.Folder = folder;
			// Output and error are redirected and read asynchronously, so the child never blocks
			// on a full pipe. The port is then polled with a TCP connect every 100 ms, and the
			// constructor throws if 20 seconds pass or the process exits first.
			ProcessStartInfo info = new ProcessStartInfo(program, arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			this.process = Process.Start(info);
			this.process.BeginOutputReadLine();
			this.process.BeginErrorReadLine();
			DateTime end = DateTime.Now.AddSeconds(20);
			while (true)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
					if (DateTime.Now > end || this.process.HasExited)
					{
						throw new InvalidOperationException(program + " " + arguments + " did not start");
					}
					Thread.Sleep(100);
				}
			}
		}

		private static int FreePort()
		{
			// Binding port 0 makes the system pick a free port; the listener is stopped so the
			// child can bind that port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static string NewFolder()
		{
			// A fresh temporary folder for each instance, removed again by Dispose.
			string folder = Path.Combine(Path.GetTempPath(), "codeplus-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static StandIn CodePlusNet(string version)
		{
			int port = FreePort();
			string folder = NewFolder();
			string catalog = Path.Combine(Root, "stubs", "CodePlusNet", "CodeCatalog.xml");
			// The arguments are the executable, port, version to report, work folder and catalog
			// file, with paths quoted in case they contain spaces.
			return new StandIn("mono", string.Format("\"{0}\" {1} {2} \"{3}\" \"{4}\"", Path.Combine(Root, "stubs", "CodePlusNet", "bin", "CodePlusNet.exe"), port, version, folder, catalog), port, folder);
		}

		public static StandIn SqlServer(string user, string password)
		{
			int port = FreePort();
			string seed = Path.Combine(Root, "stubs", "SqlServer", "seed.sql");
			// Folder is null, so Dispose deletes no folder for this process.
			return new StandIn("mono", string.Format("\"{0}\" {1} {2} {3} \"{4}\"", Path.Combine(Root, "stubs", "SqlServer", "bin", "SqlServer.exe"), port, user, password, seed), port, null);
		}

		public static StandIn TinyProxy()
		{
			int port = FreePort();
			string folder = NewFolder();
			string config = Path.Combine(folder, "tinyproxy.conf");
			// The config listens on, and allows, only loopback at the chosen port. -d keeps
			// tinyproxy in the foreground, so this process is the one killed.
			File.WriteAllText(config, "Port " + port + "\nListen 127.0.0.1\nAllow 127.0.0.1\nTimeout 30\nLogLevel Info\n");
			return new StandIn("tinyproxy", "-d -c \"" + config + "\"", port, folder);
		}

		public void Dispose()
		{
			// Only a running process is killed, and WaitForExit lets it release the port and its
			// files before the folder is deleted.
			if (!this.process.HasExited)
			{
				this.process.Kill();
				this.process.WaitForExit();
			}
			if (this.Folder != null)
			{
				Directory.Delete(this.Folder, true);
			}
		}
	}
}
