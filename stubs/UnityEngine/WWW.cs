// Stand-in for the engine's WWW: a real HTTP GET started at construction, its result read when done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly Task task;

		public bool isDone { get { return task.IsCompleted; } }
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			text = "";
			try
			{
				task = client.GetStringAsync(url).ContinueWith(t =>
				{
					if (t.IsFaulted || t.IsCanceled) error = t.Exception != null ? t.Exception.GetBaseException().Message : "cancelled";
					else text = t.Result;
				});
			}
			catch (Exception e)
			{
				error = e.Message;
				task = Task.CompletedTask;
			}
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
