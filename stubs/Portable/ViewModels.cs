// Stand-in replacement for MvvmCross (view models, commands, navigation requests, view-model loading), written from this project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Core.Views;

namespace MvvmCross.Core.ViewModels
{
	public interface IMvxViewModel
	{
		void Start();
	}

	public interface IMvxBundle
	{
	}

	public class MvxViewModelRequest
	{
		public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> parameterValues = null)
		{
			ViewModelType = viewModelType;
			ParameterValues = parameterValues ?? new Dictionary<string, string>();
		}

		public Type ViewModelType { get; set; }
		public IDictionary<string, string> ParameterValues { get; set; }

		/// <summary>Turns the public properties of an (anonymous) object into string parameter values.</summary>
		public static IDictionary<string, string> ToParameterValues(object parameterValuesObject)
		{
			var values = new Dictionary<string, string>();
			if (parameterValuesObject != null)
				foreach (var p in parameterValuesObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					var v = p.GetValue(parameterValuesObject);
					values[p.Name] = v is DateTime d ? d.ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				}
			return values;
		}
	}

	public interface IMvxViewModelLoader
	{
		IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
	}

	/// <summary>Constructs the view model with injection, calls its Init with parameters matched by name, then Start.</summary>
	public class MvxViewModelLoader : IMvxViewModelLoader
	{
		/// <summary>
		/// savedState is ignored in this stub, whereas the MvvmCross loader also calls the view
		/// model's ReloadState with a non-null saved state between Init and Start.
		/// </summary>
		public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
		{
			var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
			var init = request.ViewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == "Init");
			if (init != null)
				init.Invoke(viewModel, init.GetParameters().Select(p => ReadParameter(p, request.ParameterValues)).ToArray());
			viewModel.Start();
			return viewModel;
		}

		static object ReadParameter(ParameterInfo parameter, IDictionary<string, string> values)
		{
			var type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
			string text;
			if (values == null || !values.TryGetValue(parameter.Name, out text) || text == null)
				return parameter.HasDefaultValue ? parameter.DefaultValue : (type.IsValueType && type == parameter.ParameterType ? Activator.CreateInstance(type) : null);
			if (type == typeof(string)) return text;
			if (type == typeof(Guid)) return Guid.Parse(text);
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}

	public class MvxNotifyPropertyChanged : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
		{
			var body = property.Body is UnaryExpression u ? u.Operand : property.Body;
			RaisePropertyChanged(((MemberExpression)body).Member.Name);
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			var args = new PropertyChangedEventArgs(propertyName);
			MvxMainThread.Run(() => PropertyChanged?.Invoke(this, args));
		}

		protected void RaiseAllPropertiesChanged() => RaisePropertyChanged(string.Empty);
	}

	public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
	{
		public virtual void Start() { }

		protected bool ShowViewModel<TViewModel>() where TViewModel : IMvxViewModel => ShowViewModel<TViewModel>(null);

		protected bool ShowViewModel<TViewModel>(object parameterValuesObject) where TViewModel : IMvxViewModel
		{
			var request = new MvxViewModelRequest(typeof(TViewModel), MvxViewModelRequest.ToParameterValues(parameterValuesObject));
			MvxMainThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Show(request));
			return true;
		}

		protected bool Close(IMvxViewModel viewModel)
		{
			MvxMainThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Close(viewModel));
			return true;
		}
	}

	public interface IMvxAppStart
	{
		void Start();
	}

	/// <summary>Registered by RegisterAppStart; Start shows the first view model through the presenter.</summary>
	public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
	{
		public Type ViewModelType => typeof(TViewModel);
		public void Start() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel)));
	}

	public abstract class MvxApplication
	{
		public virtual void Initialize() { }

		protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
			=> Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
	}

	public class MvxCommand : ICommand
	{
		readonly Action _execute;
		readonly Func<bool> _canExecute;

		public MvxCommand(Action execute, Func<bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;
		public bool CanExecute(object parameter = null) => _canExecute == null || _canExecute();
		public void Execute(object parameter = null) { if (CanExecute(parameter)) _execute(); }
		public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}

	public class MvxCommand<T> : ICommand
	{
		readonly Action<T> _execute;
		readonly Func<T, bool> _canExecute;

		public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		static T Arg(object parameter) => parameter == null ? default(T) : (T)parameter;

		public event EventHandler CanExecuteChanged;
		public bool CanExecute(object parameter) => _canExecute == null || _canExecute(Arg(parameter));
		public void Execute(object parameter) { if (CanExecute(parameter)) _execute(Arg(parameter)); }
		public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}
}

namespace MvvmCross.Core.Views
{
	using MvvmCross.Core.ViewModels;

	/// <summary>Implemented by the Android view presenter; resolved from IoC whenever a view model is shown or closed.</summary>
	public interface IMvxViewPresenter
	{
		void Show(MvxViewModelRequest request);
		void Close(IMvxViewModel viewModel);
	}
}

/// <summary>Declared in the global namespace because LoginView calls command.Execute() without importing any MvvmCross namespace.</summary>
public static class MvxCommandExtensions
{
	public static void Execute(this ICommand command) => command.Execute(null);
}
