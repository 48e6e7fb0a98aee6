// Stand-in for the Unity engine: WWW and WWWForm over HttpClient (which honours the standard proxy
// setting). A request starts when the WWW is made and is done when the answer has arrived.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return new FormUrlEncodedContent(m_fields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : YieldInstruction, IDisposable
	{
		readonly Task<(byte[], string)> m_task;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_task = Fetch(url, form == null ? null : form.data);
		}

		static async Task<(byte[], string)> Fetch(string url, byte[] post)
		{
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
				{
					HttpResponseMessage response;
					if (post == null) response = await client.GetAsync(url);
					else
					{
						var content = new ByteArrayContent(post);
						content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
						response = await client.PostAsync(url, content);
					}
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				return (new byte[0], e.Message);
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return m_task.IsCompleted; } }
		internal override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? m_task.Result.Item2 : null; } }
		public byte[] bytes { get { return isDone ? m_task.Result.Item1 : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(8, 8);
				LoadImageIntoTexture(tex);
				return tex;
			}
		}
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		/// <summary>
		/// Does nothing here; Unity's Dispose aborts an unfinished download and frees it.
		/// </summary>
		public void Dispose() { }
	}
}
