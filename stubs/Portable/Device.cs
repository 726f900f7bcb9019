// Stand-ins for the device plugins (Plugin.Permissions, Geolocator, DeviceInfo, VersionTracking, Share) and Acr.UserDialogs: they answer from the device settings below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs
{
	/// <summary>
	/// Settings of the stand-in device, set by the device stand-in program. An unset key is read from the environment variable
	/// LANRERO_&lt;KEY&gt; (upper case, other characters than letters and digits as '_'), else the fallback is used.
	/// Keys: DataDir, LocationEnabled, Latitude, Longitude, Permission.&lt;name&gt;, Platform, Model, OSVersion, Idiom, AppVersion, TrackedVersions.
	/// </summary>
	public static class DeviceSettings
	{
		static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

		public static string Get(string key, string fallback)
		{
			lock (_values)
				if (_values.TryGetValue(key, out var value)) return value;
			var name = "LANRERO_" + new string(key.ToUpperInvariant().Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
			return Environment.GetEnvironmentVariable(name) ?? fallback;
		}

		public static void Set(string key, string value)
		{
			lock (_values) _values[key] = value;
		}

		public static string DataFolder => Get("DataDir", System.IO.Path.Combine(Environment.CurrentDirectory, "lanrero-data"));
	}
}

namespace Plugin.Permissions.Abstractions
{
	public enum Permission { Location }

	public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

	public interface IPermissions
	{
		Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
		Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
	}
}

namespace Plugin.Permissions
{
	using Plugin.Permissions.Abstractions;

	/// <summary>A permission is granted unless setting "Permission.&lt;name&gt;" names another status.</summary>
	public class PermissionsImplementation : IPermissions
	{
		public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

		static PermissionStatus Status(Permission permission)
			=> (PermissionStatus)Enum.Parse(typeof(PermissionStatus), Stubs.DeviceSettings.Get("Permission." + permission, "Granted"), true);

		public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(Status(permission));

		public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
			=> Task.FromResult(permissions.Distinct().ToDictionary(p => p, Status));

		/// <summary>Requests are answered at once from the settings, so no request waits for the activity's result (grantResults: Android's Permission[]).</summary>
		public void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults) { }
	}

	public static class CrossPermissions
	{
		public static IPermissions Current => PermissionsImplementation.Current;
	}
}

namespace Plugin.Geolocator.Abstractions
{
	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public interface IGeolocator
	{
		bool IsGeolocationEnabled { get; }
		double DesiredAccuracy { get; set; }
		Task<Position> GetPositionAsync(int timeoutMilliseconds = Timeout.Infinite, CancellationToken? token = null, bool includeHeading = false);
	}
}

namespace Plugin.Geolocator
{
	using Plugin.Geolocator.Abstractions;

	/// <summary>The position comes from settings "Latitude" and "Longitude"; without them no fix arrives and the request times out.</summary>
	public class GeolocatorImplementation : IGeolocator
	{
		public bool IsGeolocationEnabled => bool.Parse(Stubs.DeviceSettings.Get("LocationEnabled", "true"));
		public double DesiredAccuracy { get; set; } = 100;

		public async Task<Position> GetPositionAsync(int timeoutMilliseconds = Timeout.Infinite, CancellationToken? token = null, bool includeHeading = false)
		{
			string lat = Stubs.DeviceSettings.Get("Latitude", null), lng = Stubs.DeviceSettings.Get("Longitude", null);
			if (lat == null || lng == null)
			{
				await Task.Delay(timeoutMilliseconds, token ?? CancellationToken.None);
				throw new TimeoutException("No position fix within " + timeoutMilliseconds + " ms");
			}
			return new Position { Latitude = double.Parse(lat, CultureInfo.InvariantCulture), Longitude = double.Parse(lng, CultureInfo.InvariantCulture) };
		}
	}

	public static class CrossGeolocator
	{
		public static IGeolocator Current { get; } = new GeolocatorImplementation();
	}
}

namespace Plugin.DeviceInfo.Abstractions
{
	public enum Platform { Android, iOS, WindowsPhone, Windows, WindowsTablet }

	public enum Idiom { Unknown, Phone, Tablet, Desktop }

	public interface IDeviceInfo
	{
		Platform Platform { get; }
		string Model { get; }
		string Version { get; }
		Idiom Idiom { get; }
	}
}

namespace Plugin.DeviceInfo
{
	using Plugin.DeviceInfo.Abstractions;

	public class DeviceInfoImplementation : IDeviceInfo
	{
		public Platform Platform => (Platform)Enum.Parse(typeof(Platform), Stubs.DeviceSettings.Get("Platform", "Android"), true);
		public string Model => Stubs.DeviceSettings.Get("Model", Environment.MachineName);
		public string Version => Stubs.DeviceSettings.Get("OSVersion", Environment.OSVersion.Version.ToString());
		public Idiom Idiom => (Idiom)Enum.Parse(typeof(Idiom), Stubs.DeviceSettings.Get("Idiom", "Phone"), true);
	}

	public static class CrossDeviceInfo
	{
		public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
	}
}

namespace Plugin.VersionTracking.Abstractions
{
	public interface IVersionTracking
	{
		string CurrentVersion { get; }
		void Track();
	}
}

namespace Plugin.VersionTracking
{
	using Plugin.VersionTracking.Abstractions;

	/// <summary>Track() adds the current version to setting "TrackedVersions" (comma separated) when it is not there yet.</summary>
	public class VersionTrackingImplementation : IVersionTracking
	{
		public string CurrentVersion => Stubs.DeviceSettings.Get("AppVersion", "1.0.0.0");

		public void Track()
		{
			var seen = Stubs.DeviceSettings.Get("TrackedVersions", "");
			if (!seen.Split(',').Contains(CurrentVersion))
				Stubs.DeviceSettings.Set("TrackedVersions", seen.Length == 0 ? CurrentVersion : seen + "," + CurrentVersion);
		}
	}

	public static class CrossVersionTracking
	{
		public static IVersionTracking Current { get; } = new VersionTrackingImplementation();
	}
}

namespace Plugin.Share.Abstractions
{
	public class BrowserOptions
	{
		public bool UseSafariWebViewController { get; set; }
	}

	public interface IShare
	{
		Task OpenBrowser(string url, BrowserOptions options = null);
	}
}

namespace Plugin.Share
{
	using Plugin.Share.Abstractions;

	public class ShareImplementation : IShare
	{
		public Task OpenBrowser(string url, BrowserOptions options = null)
		{
			Console.WriteLine("open browser: " + url);
			return Task.CompletedTask;
		}
	}

	public static class CrossShare
	{
		public static IShare Current { get; } = new ShareImplementation();
	}
}

namespace Acr.UserDialogs
{
	public class ConfirmConfig
	{
		public string Message { get; set; }
		public string Title { get; set; }
		public string OkText { get; set; }
		public string CancelText { get; set; }
		public Action<bool> OnAction { get; set; }
	}

	public interface IUserDialogs
	{
		void Alert(string message, string title = null, string okText = null);
		Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
		void Confirm(ConfirmConfig config);
		Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
	}

	public static class UserDialogs
	{
		/// <summary>Settable: the Android stand-in installs its dialog implementation here before the app asks for it.</summary>
		public static IUserDialogs Instance { get; set; }
	}
}
