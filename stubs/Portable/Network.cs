// Stand-in replacement for the MvvmCross Network plugin (REST client, reachability), written from this project's callers.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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

	/// <summary>A host is reachable when a TCP connection opens within 2 seconds: to the given port ("host:port" or a URL), else to 80 or 443.</summary>
	public class MvxReachability : IMvxReachability
	{
		public bool IsHostReachable(string host)
		{
			if (string.IsNullOrWhiteSpace(host)) return false;
			Uri uri;
			if (!Uri.TryCreate(host.Contains("://") ? host : "tcp://" + host, UriKind.Absolute, out uri)) return false;
			var ports = uri.IsDefaultPort || uri.Port < 0 ? (uri.Scheme == "https" ? new[] { 443 } : uri.Scheme == "http" ? new[] { 80 } : new[] { 80, 443 }) : new[] { uri.Port };
			foreach (var port in ports)
				try
				{
					using (var client = new TcpClient())
						if (client.ConnectAsync(uri.Host, port).Wait(2000) && client.Connected) return true;
				}
				catch (Exception) { }
			return false;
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
