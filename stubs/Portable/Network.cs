// Stand-in replacement for the MvvmCross Network plugin (REST client, reachability), written from this project's callers.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Network.Reachability;
using MvvmCross.Plugins.Network.Rest;

namespace MvvmCross.Plugins.Network.Reachability
{
	public interface IMvxReachability
	{
		bool IsHostReachable(string host);
	}

	/// <summary>A host is reachable when the device has a network (setting "NetworkConnected", default true) and the host ("host:port" or a URL)
	/// resolves to an address. No port is probed: a stopped server on a reachable host does not make the device offline.</summary>
	public class MvxReachability : IMvxReachability
	{
		public bool IsHostReachable(string host)
		{
			if (string.IsNullOrWhiteSpace(host) || Stubs.DeviceSettings.Get("NetworkConnected", "true") != "true") return false;
			Uri uri;
			if (!Uri.TryCreate(host.Contains("://") ? host : "tcp://" + host, UriKind.Absolute, out uri)) return false;
			try { return Dns.GetHostAddresses(uri.Host).Length > 0; }
			catch (Exception) { return false; }
		}
	}
}

namespace MvvmCross.Plugins.Network.Rest
{
	public class MvxRestRequest
	{
		public MvxRestRequest(string url, string verb = "GET", string accept = "application/json", string tag = null)
		{
			Uri = new Uri(url);
			Verb = verb;
			Accept = accept;
			Tag = tag;
		}

		public Uri Uri { get; set; }
		public string Verb { get; set; }
		public string Accept { get; set; }
		public string Tag { get; set; }
	}

	public class MvxStreamRestResponse
	{
		public string Tag { get; set; }
		public HttpStatusCode StatusCode { get; set; }
		public Stream Stream { get; set; }
	}

	public interface IMvxRestClient
	{
		void MakeRequest(MvxRestRequest restRequest, Action<MvxStreamRestResponse> successAction, Action<Exception> errorAction);
	}

	/// <summary>Sends the request on a worker thread; any HTTP answer goes to successAction with its status, a transport failure to errorAction.</summary>
	public class MvxRestClient : IMvxRestClient
	{
		static readonly HttpClient Http = new HttpClient();

		public void MakeRequest(MvxRestRequest restRequest, Action<MvxStreamRestResponse> successAction, Action<Exception> errorAction)
		{
			Task.Run(async () =>
			{
				MvxStreamRestResponse response;
				try
				{
					var message = new HttpRequestMessage(new HttpMethod(restRequest.Verb), restRequest.Uri);
					if (!string.IsNullOrEmpty(restRequest.Accept)) message.Headers.Accept.ParseAdd(restRequest.Accept);
					var answer = await Http.SendAsync(message).ConfigureAwait(false);
					response = new MvxStreamRestResponse { Tag = restRequest.Tag, StatusCode = answer.StatusCode, Stream = await answer.Content.ReadAsStreamAsync().ConfigureAwait(false) };
				}
				catch (Exception e)
				{
					errorAction?.Invoke(e);
					return;
				}
				successAction(response);
			});
		}
	}

	public class MvxJsonRestClient : MvxRestClient
	{
	}
}

namespace MvvmCross.Plugins.Network
{
	public class PluginLoader : MvxPluginLoader
	{
		public override void EnsureLoaded()
		{
			RegisterDefault<IMvxReachability, MvxReachability>();
			RegisterDefault<IMvxRestClient, MvxJsonRestClient>();
		}
	}
}
