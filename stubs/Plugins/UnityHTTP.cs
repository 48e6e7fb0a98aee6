// Stand-in for the UnityHTTP library's Request and Response (its RequestState is in src/HTTP).
using System;
using UnityEngine;

namespace HTTP
{
	public class Request
	{
		public Uri uri;
		public bool isDone;
		public Exception exception;
		public RequestState state;
		public Response response;

		public Request(string method, string uri)
		{
			throw new NotImplementedException();
		}

		public Request(string uri, WWWForm form)
		{
			throw new NotImplementedException();
		}

		public void Send()
		{
			throw new NotImplementedException();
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
