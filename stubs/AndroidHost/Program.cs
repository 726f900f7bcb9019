// The device stand-in program: starts the app (options --tablet, --set key=value), prints the screen after each command read from stdin.
using System;

namespace AndroidHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var device = new Device();
			Console.WriteLine(device.Start(args));
			Console.WriteLine(Device.Help);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				Console.WriteLine(device.Execute(line));
			return 0;
		}
	}
}
