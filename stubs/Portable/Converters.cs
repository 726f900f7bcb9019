// Stand-in replacement for MvvmCross (value converters and weak property-changed subscriptions), written from this project's callers.
using System;
using System.ComponentModel;
using System.Globalization;

namespace MvvmCross.Platform.Converters
{
	public interface IMvxValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}

	/// <summary>Passes values through unchanged unless a subclass overrides a direction.</summary>
	public abstract class MvxValueConverter : IMvxValueConverter
	{
		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value;
		public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
	}

	public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
	{
		/// <summary>
		/// Convert and ConvertBack turn a null value into default(TFrom) or default(TTo). Any
		/// exception then reaches the binding, such as a failed cast or the NotSupportedException
		/// of a direction that is not overridden. MvvmCross instead catches exceptions in these
		/// methods and returns MvxBindingConstant.UnsetValue.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			=> Convert(value == null ? default(TFrom) : (TFrom)value, targetType, parameter, culture);

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			=> ConvertBack(value == null ? default(TTo) : (TTo)value, targetType, parameter, culture);

		protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
		protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}
}

namespace MvvmCross.Platform.WeakSubscription
{
	/// <summary>Forwards PropertyChanged to the handler while this subscription is referenced; the source holds it only weakly.</summary>
	public sealed class MvxNotifyPropertyChangedEventSubscription : IDisposable
	{
		readonly WeakReference<INotifyPropertyChanged> _source;
		readonly EventHandler<PropertyChangedEventArgs> _handler;
		readonly PropertyChangedEventHandler _forwarder;

		public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> handler)
		{
			var weakSource = _source = new WeakReference<INotifyPropertyChanged>(source);
			_handler = handler;
			var self = new WeakReference<MvxNotifyPropertyChangedEventSubscription>(this);
			PropertyChangedEventHandler forwarder = null;
			forwarder = (s, e) =>
			{
				if (self.TryGetTarget(out var subscription)) subscription._handler(s, e);
				else if (weakSource.TryGetTarget(out var src)) src.PropertyChanged -= forwarder;
			};
			_forwarder = forwarder;
			source.PropertyChanged += forwarder;
		}

		public void Dispose()
		{
			if (_source.TryGetTarget(out var source)) source.PropertyChanged -= _forwarder;
		}
	}
}

/// <summary>Declared in the global namespace because LoginView calls WeakSubscribe without importing MvvmCross.Platform.WeakSubscription.</summary>
public static class MvxWeakSubscriptionExtensionMethods
{
	public static MvvmCross.Platform.WeakSubscription.MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
		=> new MvvmCross.Platform.WeakSubscription.MvxNotifyPropertyChangedEventSubscription(source, eventHandler);
}
