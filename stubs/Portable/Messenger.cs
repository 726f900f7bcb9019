// Stand-in replacement for the MvvmCross Messenger plugin, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Messenger
{
	public abstract class MvxMessage
	{
		protected MvxMessage(object sender)
		{
			Sender = sender;
		}

		public object Sender { get; private set; }
	}

	/// <summary>Holds the delivery action. The messenger keeps only a weak reference to the token, so a subscription lives as long as its token.</summary>
	public sealed class MvxSubscriptionToken : IDisposable
	{
		readonly Action<MvxSubscriptionToken> _dispose;

		internal MvxSubscriptionToken(Type messageType, Delegate action, Action<MvxSubscriptionToken> dispose)
		{
			MessageType = messageType;
			Action = action;
			_dispose = dispose;
		}

		internal Type MessageType { get; }
		internal Delegate Action { get; }
		public void Dispose() => _dispose(this);
	}

	public interface IMvxMessenger
	{
		MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
		void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
	}

	/// <summary>Delivers each message synchronously on the publishing thread to the live subscribers of its type.</summary>
	public class MvxMessengerHub : IMvxMessenger
	{
		readonly object _lock = new object();
		readonly List<WeakReference<MvxSubscriptionToken>> _subscriptions = new List<WeakReference<MvxSubscriptionToken>>();

		public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
		{
			var token = new MvxSubscriptionToken(typeof(TMessage), deliveryAction, Remove);
			lock (_lock) _subscriptions.Add(new WeakReference<MvxSubscriptionToken>(token));
			return token;
		}

		void Remove(MvxSubscriptionToken token)
		{
			lock (_lock) _subscriptions.RemoveAll(w => !w.TryGetTarget(out var t) || t == token);
		}

		public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
		{
			var live = new List<MvxSubscriptionToken>();
			lock (_lock)
				_subscriptions.RemoveAll(w =>
				{
					if (!w.TryGetTarget(out var t)) return true;
					if (t.MessageType == typeof(TMessage)) live.Add(t);
					return false;
				});
			foreach (var token in live)
				((Action<TMessage>)token.Action)(message);
		}
	}

	public class PluginLoader : MvxPluginLoader
	{
		public override void EnsureLoaded() => RegisterDefault<IMvxMessenger, MvxMessengerHub>();
	}
}
