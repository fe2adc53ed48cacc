// Stand-in for UnityEngine.Networking's UnityWebRequest: a real HTTP request with HttpClient, sent
// (blocking) when SendWebRequest is called.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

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
		static readonly HttpClient client = new HttpClient();
		readonly HttpRequestMessage request;
		public DownloadHandler downloadHandler;
		public bool isDone { get; private set; }

		public UnityWebRequest()
		{
		}

		public UnityWebRequest(string url, string method) => request = new HttpRequestMessage(new HttpMethod(method), url);

		public static UnityWebRequest Post(string uri, string postData, string contentType)
		{
			UnityWebRequest post = new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer() };
			post.request.Content = new StringContent(postData, Encoding.UTF8, contentType);
			return post;
		}

		public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

		/// <summary> Done when it returns: downloadHandler holds the reply's body whatever its status. </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			string text = "";
			try
			{
				using HttpResponseMessage response = client.Send(request);
				text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
			}
			catch (HttpRequestException e)
			{
				Console.WriteLine("request failed: " + e.Message);
			}
			if (downloadHandler != null)
			{
				downloadHandler.text = text;
			}
			isDone = true;
			return new UnityWebRequestAsyncOperation { isDone = true };
		}
	}
}
