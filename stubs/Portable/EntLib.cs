// Stand-in replacement for the Enterprise Library exception handling block (with this project's handler signature), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
	public enum PostHandlingAction { None, NotifyRethrow, ThrowNewException }

	public interface IExceptionHandler
	{
		Exception HandleException(Exception exception, Guid handlingInstanceId, IDictionary<string, object> context);
	}

	public class ExceptionPolicyEntry
	{
		public ExceptionPolicyEntry(Type exceptionType, PostHandlingAction postHandlingAction, IEnumerable<IExceptionHandler> handlers)
		{
			ExceptionType = exceptionType;
			PostHandlingAction = postHandlingAction;
			Handlers = handlers.ToList();
		}

		public Type ExceptionType { get; }
		public PostHandlingAction PostHandlingAction { get; }
		public IList<IExceptionHandler> Handlers { get; }
	}

	public class ExceptionPolicyDefinition
	{
		public ExceptionPolicyDefinition(string policyName, IEnumerable<ExceptionPolicyEntry> entries)
		{
			PolicyName = policyName;
			Entries = entries.ToList();
		}

		public string PolicyName { get; }
		public IList<ExceptionPolicyEntry> Entries { get; }

		/// <summary>
		/// Runs the handlers of the entry for the closest base type of the exception, each getting the exception the previous one returned.
		/// True means the caller should rethrow; ThrowNewException throws the exception the chain returned.
		/// </summary>
		public bool HandleException(Exception exception, IDictionary<string, object> context)
		{
			ExceptionPolicyEntry entry = null;
			for (var type = exception.GetType(); type != null && entry == null; type = type.BaseType)
				entry = Entries.FirstOrDefault(e => e.ExceptionType == type);
			if (entry == null)
				return true;
			var id = Guid.NewGuid();
			var current = exception;
			foreach (var handler in entry.Handlers)
				current = handler.HandleException(current, id, context);
			if (entry.PostHandlingAction == PostHandlingAction.ThrowNewException)
				throw current;
			return entry.PostHandlingAction == PostHandlingAction.NotifyRethrow;
		}
	}

	public class ExceptionManager
	{
		readonly Dictionary<string, ExceptionPolicyDefinition> _policies;

		public ExceptionManager(IEnumerable<ExceptionPolicyDefinition> policies)
		{
			_policies = policies.ToDictionary(p => p.PolicyName);
		}

		public bool HandleException(Exception exception, string policyName, IDictionary<string, object> context)
		{
			ExceptionPolicyDefinition policy;
			if (!_policies.TryGetValue(policyName, out policy))
				throw new InvalidOperationException("Exception policy " + policyName + " is not configured");
			return policy.HandleException(exception, context);
		}
	}

	public static class ExceptionPolicy
	{
		static ExceptionManager _manager;

		/// <summary>
		/// The app configures the policies on every start (App.Initialize), and one process may start the app more than once,
		/// so a repeated call replaces the manager instead of throwing; throwIfSet is accepted for the callers' signature.
		/// </summary>
		public static void SetExceptionManager(ExceptionManager exceptionManager, bool throwIfSet = true)
		{
			_manager = exceptionManager;
		}

		public static bool HandleException(Exception exceptionToHandle, string policyName, IDictionary<string, object> context)
		{
			if (_manager == null)
				throw new InvalidOperationException("No exception manager is set");
			return _manager.HandleException(exceptionToHandle, policyName, context);
		}
	}
}
