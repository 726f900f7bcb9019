// Stand-in replacement for the MvvmCross File plugin (over System.IO below a base folder) and the Location plugin loader, written from this project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.File
{
	public interface IMvxFileStore
	{
		string PathCombine(string items0, string items1);
		bool Exists(string path);
		bool TryReadBinaryFile(string path, out byte[] contents);
		void EnsureFolderExists(string folderPath);
		void WriteFile(string path, IEnumerable<byte> contents);
		void DeleteFile(string path);
	}

	/// <summary>Relative paths are taken below BasePath (default: the device data folder of Stubs.DeviceSettings).</summary>
	public class MvxFileStore : IMvxFileStore
	{
		static string _basePath;

		public static string BasePath
		{
			get { return _basePath ?? Stubs.DeviceSettings.DataFolder; }
			set { _basePath = value; }
		}

		static string Full(string path) => Path.Combine(BasePath, path);

		public string PathCombine(string items0, string items1) => Path.Combine(items0, items1);
		public bool Exists(string path) => System.IO.File.Exists(Full(path));
		public void EnsureFolderExists(string folderPath) => Directory.CreateDirectory(Full(folderPath));
		public void DeleteFile(string path) => System.IO.File.Delete(Full(path));

		public void WriteFile(string path, IEnumerable<byte> contents)
		{
			var full = Full(path);
			Directory.CreateDirectory(Path.GetDirectoryName(full));
			System.IO.File.WriteAllBytes(full, contents as byte[] ?? contents.ToArray());
		}

		public bool TryReadBinaryFile(string path, out byte[] contents)
		{
			var full = Full(path);
			contents = System.IO.File.Exists(full) ? System.IO.File.ReadAllBytes(full) : null;
			return contents != null;
		}
	}

	public class PluginLoader : MvxPluginLoader
	{
		public override void EnsureLoaded() => RegisterDefault<IMvxFileStore, MvxFileStore>();
	}
}

namespace MvvmCross.Plugins.Location
{
	/// <summary>Nothing of the Location plugin is resolved by the code; the loader only exists for the bootstraps.</summary>
	public class PluginLoader : MvvmCross.Platform.Plugins.MvxPluginLoader
	{
		public override void EnsureLoaded() { }
	}
}
