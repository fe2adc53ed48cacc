// Stand-in for UnityEngine.Networking's UnityWebRequest: a real HTTP request with HttpClient, sent
// when SendWebRequest is called and done at the start of the next frame, as the engine's loop runs.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest
	{
		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError
		}

		static readonly HttpClient client = new HttpClient();
		static readonly List<UnityWebRequest> sent = new List<UnityWebRequest>();
		readonly HttpRequestMessage request;
		Task<HttpResponseMessage> response;
		readonly UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
		public DownloadHandler downloadHandler;
		public Result result { get; private set; }

		public UnityWebRequest(string url, string method) => request = new HttpRequestMessage(new HttpMethod(method), url);

		public static UnityWebRequest Post(string uri, string postData, string contentType)
		{
			UnityWebRequest post = new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer() };
			post.request.Content = new StringContent(postData, Encoding.UTF8, contentType);
			return post;
		}

		public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			response = client.SendAsync(request);
			sent.Add(this);
			return operation;
		}

		/// <summary>
		/// Called by the frame loop: the requests sent before this frame are done, downloadHandler
		/// holding the reply's body whatever its status.
		/// </summary>
		internal static void Finish()
		{
			foreach (UnityWebRequest web in sent)
			{
				string text = "";
				try
				{
					using HttpResponseMessage reply = web.response.GetAwaiter().GetResult();
					text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					web.result = reply.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
				}
				catch (HttpRequestException e)
				{
					Console.WriteLine("request failed: " + e.Message);
					web.result = Result.ConnectionError;
				}
				if (web.downloadHandler != null)
				{
					web.downloadHandler.text = text;
				}
				web.operation.isDone = true;
			}
			sent.Clear();
		}
	}
}
