// Stand-in for the Unity engine: WWWForm and UnityEngine.Networking (real HTTP to this machine only; other hosts fail at once).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal volatile string textValue;

		public string text => textValue;
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest request;

		public override bool isDone => request.isDone;
	}

	public class UnityWebRequest
	{
		/// <summary>
		/// The 30-second limit is this stub's own; Unity's UnityWebRequest has timeout 0 by
		/// default, meaning no limit.
		/// </summary>
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly WWWForm form;
		private volatile bool done;
		private volatile string errorText;

		public string url { get; set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public long responseCode { get; private set; }
		public bool isDone => done;
		public string error => errorText;

		private UnityWebRequest(string url, WWWForm form)
		{
			this.url = url;
			this.form = form;
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri, formData ?? new WWWForm());
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { request = this };
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !(uri.Host == "localhost" || uri.Host == "127.0.0.1"))
			{
				errorText = "Cannot connect to destination host";
				done = true;
				return op;
			}
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage resp = await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
					responseCode = (long)resp.StatusCode;
					downloadHandler.textValue = await resp.Content.ReadAsStringAsync();
					if (!resp.IsSuccessStatusCode)
					{
						errorText = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
					}
				}
				catch (Exception)
				{
					errorText = "Cannot connect to destination host";
				}
				done = true;
			});
			return op;
		}

		/// <summary>
		/// Frees nothing here; in Unity it releases the request's native resources.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
