// Stand-in for the UnityHTTP library's Request and Response (its RequestState is in src/HTTP): a GET or
// a form POST over HttpClient (which honours the standard proxy setting, as it stands when Send is
// called), sent on a worker thread.
// Redirects are followed by hand, so uri always holds the address reached so far; a redirect to a
// non-http address such as market:// ends the request there.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
	public class Request
	{
		public volatile Uri uri;
		public volatile bool isDone;
		public volatile Exception exception;
		public volatile RequestState state = RequestState.Waiting;
		public volatile Response response;
		readonly string m_method;
		readonly byte[] m_form;

		public Request(string method, string uri)
		{
			m_method = method;
			this.uri = new Uri(uri);
		}

		public Request(string uri, WWWForm form)
		{
			m_method = "POST";
			this.uri = new Uri(uri);
			m_form = form.data;
		}

		public void Send()
		{
			var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(30) };
			Task.Run(() => Run(client));
		}

		async Task Run(HttpClient client)
		{
			try
			{
				using (client)
				{
					string method = m_method;
					for (int hops = 0; ; hops++)
					{
						var message = new HttpRequestMessage(new HttpMethod(method), uri);
						if (method == "POST")
						{
							message.Content = new ByteArrayContent(m_form ?? new byte[0]);
							message.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
						}
						HttpResponseMessage answer = await client.SendAsync(message);
						state = RequestState.Reading;
						byte[] body = await answer.Content.ReadAsByteArrayAsync();
						int code = (int)answer.StatusCode;
						if (code >= 300 && code < 400 && answer.Headers.Location != null && hops < 10)
						{
							uri = new Uri(uri, answer.Headers.Location);
							if (code != 307 && code != 308) method = "GET";
							if (uri.Scheme == "http" || uri.Scheme == "https") continue;
						}
						response = new Response { Bytes = body };
						break;
					}
				}
			}
			catch (Exception e)
			{
				exception = e;
				response = new Response { Bytes = new byte[0] };
			}
			state = RequestState.Done;
			isDone = true;
		}
	}

	public class Response
	{
		public byte[] Bytes;

		public string Text
		{
			get { return System.Text.Encoding.UTF8.GetString(Bytes); }
		}
	}
}
