// Stand-in replacement for MvvmCross (IoC container, trace, resource loader contract, plugin bootstrap), written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Platform
{
	/// <summary>IoC container: singletons, lazy singletons and per-resolve types, with constructor injection.</summary>
	public static class Mvx
	{
		static readonly object _lock = new object();
		static readonly Dictionary<Type, Func<object>> _registry = new Dictionary<Type, Func<object>>();

		static Mvx()
		{
			LazyConstructAndRegisterSingleton<MvvmCross.Core.ViewModels.IMvxViewModelLoader, MvvmCross.Core.ViewModels.MvxViewModelLoader>();
		}

		static void Register(Type type, Func<object> factory) { lock (_lock) _registry[type] = factory; }

		static Func<object> Lazy(Func<object> constructor)
		{
			object instance = null, gate = new object();
			return () => { lock (gate) return instance ?? (instance = constructor()); };
		}

		public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class => Register(typeof(TInterface), () => instance);
		public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class => Register(typeof(TInterface), Lazy(() => constructor()));
		public static void RegisterSingleton(Type interfaceType, object instance) => Register(interfaceType, () => instance);
		public static void RegisterSingleton(Type interfaceType, Func<object> constructor) => Register(interfaceType, Lazy(constructor));
		public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
			=> Register(typeof(TInterface), Lazy(() => IocConstruct(typeof(TType))));
		public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface => RegisterType(typeof(TInterface), typeof(TType));
		public static void RegisterType(Type interfaceType, Type implementationType) => Register(interfaceType, () => IocConstruct(implementationType));

		public static bool CanResolve<T>() where T : class => CanResolve(typeof(T));
		public static bool CanResolve(Type type) { lock (_lock) return _registry.ContainsKey(type); }

		public static T Resolve<T>() where T : class => (T)Resolve(typeof(T));
		/// <summary>
		/// An unregistered type throws InvalidOperationException in this stub, while MvvmCross
		/// throws its own MvxIoCResolveException.
		/// </summary>
		public static object Resolve(Type type)
		{
			Func<object> factory;
			lock (_lock)
				if (!_registry.TryGetValue(type, out factory))
					throw new InvalidOperationException("Failed to resolve type " + type.FullName);
			return factory();
		}

		public static bool TryResolve<T>(out T resolved) where T : class
		{
			resolved = CanResolve(typeof(T)) ? Resolve<T>() : null;
			return resolved != null;
		}

		public static T IocConstruct<T>() where T : class => (T)IocConstruct(typeof(T));

		/// <summary>Uses the public constructor with the most parameters that can all be resolved.</summary>
		public static object IocConstruct(Type type)
		{
			var ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
				.Where(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
				.OrderByDescending(c => c.GetParameters().Length)
				.FirstOrDefault();
			if (ctor == null)
				throw new InvalidOperationException("No constructor of " + type.FullName + " has all its parameters registered");
			try
			{
				return ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}

namespace MvvmCross.Platform.IoC
{
	/// <summary>
	/// Empty in this stub, whereas the MvvmCross class implements IMvxPropertyInjector and its
	/// Inject method sets resolved values on an object's properties.
	/// </summary>
	public class MvxPropertyInjector
	{
	}
}

namespace MvvmCross.Platform.Core
{
	/// <summary>Optional: when registered, view-model navigation and property notifications run through it on the UI thread.</summary>
	public interface IMvxMainThreadDispatcher
	{
		bool RequestMainThreadAction(Action action);
	}

	public static class MvxMainThread
	{
		public static void Run(Action action)
		{
			IMvxMainThreadDispatcher dispatcher;
			if (Mvx.TryResolve(out dispatcher))
				dispatcher.RequestMainThreadAction(action);
			else
				action();
		}
	}
}

namespace MvvmCross.Platform.Platform
{
	public enum MvxTraceLevel { Diagnostic, Warning, Error }

	public interface IMvxTrace
	{
		void Trace(MvxTraceLevel level, string tag, Func<string> message);
		void Trace(MvxTraceLevel level, string tag, string message);
		void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
	}

	public interface IMvxResourceLoader
	{
		string GetTextResource(string resourcePath);
	}
}

namespace MvvmCross.Platform.Plugins
{
	public interface IMvxPluginLoader
	{
		void EnsureLoaded();
	}

	/// <summary>A plugin loader that registers each default implementation unless one is registered already.</summary>
	public abstract class MvxPluginLoader : IMvxPluginLoader
	{
		public abstract void EnsureLoaded();

		protected static void RegisterDefault<TInterface, TType>() where TInterface : class where TType : class, TInterface
		{
			if (!Mvx.CanResolve<TInterface>())
				Mvx.LazyConstructAndRegisterSingleton<TInterface, TType>();
		}
	}

	/// <summary>The Android setup finds the bootstrap subclasses by reflection and calls Run.</summary>
	public class MvxPluginBootstrapAction<TLoader> where TLoader : IMvxPluginLoader, new()
	{
		public virtual void Run() => new TLoader().EnsureLoaded();
	}
}
