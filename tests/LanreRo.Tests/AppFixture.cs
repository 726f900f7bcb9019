using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using AndroidHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreRo.Tests
{
	/// <summary>
	/// The server replacement on a free loopback port, and the app started once by the device stand-in, pointed at it.
	/// </summary>
	public sealed class AppFixture : IDisposable
	{
		readonly Process _server;
		public readonly Device Device = new Device();
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "lanrero-tests-" + Guid.NewGuid().ToString("N"));
		public readonly StringWriter ServerOutput = new StringWriter();

		public AppFixture()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			var config = Path.Combine(AppContext.BaseDirectory, "Assets", "LanreRoRes", "config.dev.xml");
			File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"127\.0\.0\.1:\d+", "127.0.0.1:" + port));
			var ready = new ManualResetEventSlim();
			_server = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Stubs.Server.dll")}\" --port {port}")
			{ RedirectStandardOutput = true, UseShellExecute = false });
			_server.OutputDataReceived += (s, e) => { lock (ServerOutput) ServerOutput.WriteLine(e.Data); if (e.Data?.Contains("listening") == true) ready.Set(); };
			_server.BeginOutputReadLine();
			Assert.True(ready.Wait(60000), "the server did not start");
			Device.Start("--set", "DataDir=" + DataDir);
		}

		/// <summary>Logs in on the login screen with these credentials and waits for Home.</summary>
		public string Login(string user = "manager", string password = "manager123")
		{
			Device.Type("txt_username_login", user);
			Device.Type("txt_password_login", password);
			return Until("== HomeView", Device.Tap("btn_text_login"));
		}

		/// <summary>Brings the app to the login screen through its own menu (or relaunches it if it ended).</summary>
		public void ToLogin()
		{
			var s = Device.Screen();
			if (s.StartsWith("(no activity")) ActivityStack.Launch(Device.Launcher);
			else if (!s.StartsWith("== LoginView")) { Device.Menu("mnu_logout"); Device.Answer("yes"); }
			Assert.StartsWith("== LoginView", Until("== LoginView", Device.Screen()));
		}

		/// <summary>Polls the screen (toasts stay listed until the next command) until it shows the text, for at most 30 s.</summary>
		public string Until(string text, string screen = "")
		{
			for (int i = 0; i < 60 && !screen.Contains(text); i++) { Thread.Sleep(500); screen = Device.Screen(); }
			return screen;
		}

		public void Dispose()
		{
			try { _server.Kill(true); } catch (InvalidOperationException) { }
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}

	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppFixture> { }
}
