using System;
using Calnetro.Core.CommonBusiness.Contract;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using Calnetro.Core.ExceptionHandling;

namespace LanreRo.Core.ExceptionHandling
{
	/// <summary>
	/// Configuration class for initality working with exception handling framework.
	/// This implements dynamic configuration instead of static through config file
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Configuration method to override current configuration from file
		/// </summary>
		public static void Configure()
		{
			//initialize policies list which holds policies
			Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.SetExceptionManager(
				new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionManager(new List<Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyDefinition>()
						{
							{new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyDefinition("ExceptionPolicy",
								 new List<Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyEntry>()
								 {
									{new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyEntry(typeof(GeoLocationException), Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.PostHandlingAction.None, new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.IExceptionHandler[]{new GeoLocationErrorHandler() })},
									{new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyEntry(typeof(AggregateException), Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.PostHandlingAction.None, new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.IExceptionHandler[]{new LoggingHandler(), new NetworkErrorHandler() })},
									{new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyEntry(typeof(WebException), Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.PostHandlingAction.NotifyRethrow, new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.IExceptionHandler[]{new LoggingHandler(), new NetworkErrorHandler() })},
									{new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicyEntry(typeof(Exception), Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.PostHandlingAction.NotifyRethrow, new Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.IExceptionHandler[]{new LoggingHandler(), new GenericErrorHandler() })}
								 })
							}
						}), true);
		}
	}
}
