using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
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

		/// <summary>Back to the login screen (as after a logout) and logs in with these credentials.</summary>
		public string Login(string user = "manager", string password = "manager123")
		{
			Device.Type("txt_username_login", user);
			Device.Type("txt_password_login", password);
			Device.Tap("btn_text_login");
			return Device.Wait(10000);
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
