// Stand-in for UnityEngine.WWW (Unity engine): a web request answered by the stand-in server registered for
// the URL's host (never a socket). It completes at construction; a coroutine yielding it resumes next frame.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWW : YieldInstruction
	{
		private static readonly Dictionary<string, Func<string, byte[], byte[]>> servers = new Dictionary<string, Func<string, byte[], byte[]>>(StringComparer.OrdinalIgnoreCase);

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		// handler(url, postData or null) gives the response body, or null for "not found".
		public static void RegisterServer(string host, Func<string, byte[], byte[]> handler)
		{
			WWW.servers[host] = handler;
		}

		public static void ClearServers()
		{
			WWW.servers.Clear();
		}

		public WWW(string url) : this(url, (byte[])null)
		{
		}

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			this.bytes = new byte[0];
			Uri uri;
			Func<string, byte[], byte[]> handler;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				this.error = "Malformed URL: " + url;
			}
			else if (!WWW.servers.TryGetValue(uri.Host, out handler))
			{
				this.error = "Could not resolve host: " + uri.Host;
			}
			else
			{
				byte[] answer = handler(url, postData);
				if (answer == null)
				{
					this.error = "404 Not Found";
				}
				else
				{
					this.bytes = answer;
				}
			}
			this.isDone = true;
		}

		internal override bool Finished
		{
			get { return this.isDone; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(this.bytes); }
		}

		// Takes the PNG's size; anything that is no PNG gives Unity's 8x8 "broken image".
		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (!tex.LoadImage(this.bytes))
			{
				tex.Resize(8, 8);
			}
		}
	}
}
