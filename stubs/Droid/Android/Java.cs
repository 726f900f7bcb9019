// Stand-in for the Android OS/device part (Mono.Android Java.Lang / Java.IO), not the original: plain classes that let the app's code run.
using System;
using System.Collections.Generic;

namespace Java.Lang
{
	public partial interface ICharSequence : IEnumerable<char> { int Length(); char CharAt(int index); }

	public partial class Object : IDisposable, Android.Runtime.IJavaObject
	{
		public Object() { }
		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
		public IntPtr Handle => IntPtr.Zero;
		public virtual void Dispose() { }
		/// <summary>
		/// JavaCast here is a plain C# as-cast that gives null when the type does not match,
		/// whereas Xamarin.Android's JavaCast goes through JNI and throws InvalidCastException.
		/// </summary>
		public T JavaCast<T>() where T : class => this as T;
		public static implicit operator Object(string value) => value == null ? null : new String(value);
		public static implicit operator Object(int value) => new Boxed(value);
		public static implicit operator Object(long value) => new Boxed(value);
		public static implicit operator Object(bool value) => new Boxed(value);
		public static implicit operator Object(double value) => new Boxed(value);
		public static implicit operator Object(float value) => new Boxed(value);
		public static explicit operator string(Object value) => value?.ToString();
	}

	/// <summary>A .NET value carried as a Java object (as Java boxes int/bool/... and the Xamarin wrapper carries managed objects).</summary>
	public partial class Boxed : Object
	{
		public Boxed(object value) { Value = value; }
		public object Value { get; }
		public override string ToString() => Value?.ToString();
		public override bool Equals(object obj) => obj is Boxed b ? Equals(Value, b.Value) : Equals(Value, obj);
		public override int GetHashCode() => Value?.GetHashCode() ?? 0;
	}

	public sealed partial class String : Object, ICharSequence
	{
		readonly string _s;
		public String(string s) { _s = s ?? ""; }
		public int Length() => _s.Length;
		public char CharAt(int index) => _s[index];
		public override string ToString() => _s;
		public override bool Equals(object obj) => obj is String s ? s._s == _s : obj is string t && t == _s;
		public override int GetHashCode() => _s.GetHashCode();
		public IEnumerator<char> GetEnumerator() => _s.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _s.GetEnumerator();
	}

	public partial interface IRunnable : Android.Runtime.IJavaObject { void Run(); }

	public partial class Runnable : Object, IRunnable
	{
		readonly Action _action;
		public Runnable(Action action) { _action = action; }
		public virtual void Run() => _action?.Invoke();
	}

	public partial class Throwable : System.Exception
	{
		public Throwable() { }
		public Throwable(string message) : base(message) { }
		public Throwable(string message, System.Exception inner) : base(message, inner) { }
	}
	public partial class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
	}
	public partial class RuntimeException : Exception { public RuntimeException(string message) : base(message) { } }
	public partial class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
	public partial class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }

	public partial class Thread : Object
	{
		public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
	}

	/// <summary>The device's process runner. Only a connectivity probe ("ping") is known to this device: it answers from the
	/// "NetworkConnected" setting and no packet leaves this machine; any other program is not found.</summary>
	public partial class Runtime : Object
	{
		static readonly Runtime _runtime = new Runtime();
		public static Runtime GetRuntime() => _runtime;
		/// <summary>
		/// Unlike Java's Runtime.exec, which starts the named program, this method starts nothing.
		/// The program test is a suffix match, so any name ending in ping counts.
		/// </summary>
		public Process Exec(string command)
		{
			var program = (command ?? "").Trim().Split(' ')[0];
			if (!program.EndsWith("ping", StringComparison.Ordinal))
				throw new Java.IO.IOException("Cannot run program \"" + program + "\": error=2, No such file or directory");
			return new Process(Android.Runtime.AndroidSettings.Get("NetworkConnected", "true") == "true" ? 0 : 1);
		}
	}

	public partial class Process : Object
	{
		readonly int _exit;
		public Process(int exitValue) { _exit = exitValue; }
		public int WaitFor() => _exit;
		public int ExitValue() => _exit;
		public void Destroy() { }
	}
}

namespace Java.IO
{
	public partial class IOException : Java.Lang.Exception { public IOException(string message) : base(message) { } }
	public partial class FileNotFoundException : IOException { public FileNotFoundException(string message) : base(message) { } }

	public partial class File : Java.Lang.Object
	{
		public File(string path) { Path = path; }
		public File(File dir, string name) { Path = System.IO.Path.Combine(dir.Path, name); }
		public File(string dir, string name) { Path = System.IO.Path.Combine(dir, name); }
		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath(Path);
		public string Name => System.IO.Path.GetFileName(Path);
		public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
		public bool IsDirectory => System.IO.Directory.Exists(Path);
		/// <summary>
		/// Mkdirs returns true even when the directory already existed, whereas Java's File.mkdirs
		/// returns false then.
		/// </summary>
		public bool Mkdirs() { System.IO.Directory.CreateDirectory(Path); return true; }
		public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
		/// <summary>
		/// A non-empty directory is deleted with all its contents here, while Java's File.delete
		/// leaves it and returns false.
		/// </summary>
		public bool Delete() { if (System.IO.File.Exists(Path)) System.IO.File.Delete(Path); else if (System.IO.Directory.Exists(Path)) System.IO.Directory.Delete(Path, true); else return false; return true; }
		long Drive(Func<System.IO.DriveInfo, long> f) { try { return f(new System.IO.DriveInfo(System.IO.Path.GetPathRoot(AbsolutePath))); } catch (System.Exception) { return 0; } }
		public long TotalSpace => Drive(d => d.TotalSize);
		public long UsableSpace => Drive(d => d.AvailableFreeSpace);
		public long FreeSpace => Drive(d => d.TotalFreeSpace);
		public override string ToString() => Path;
	}
}
