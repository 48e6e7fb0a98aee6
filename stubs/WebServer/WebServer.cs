// Stand-in for the ad, house-ad, app-spot and picture servers that the game names: one small HTTP
// server on 127.0.0.1 that answers each request path, whatever the host, from a folder of files.
// A file "<path>.redirect" answers with a redirect to the address it holds. Clients reach it as
// their proxy (http_proxy, or HttpClient.DefaultProxy), so the game's addresses stay as they are.
// Every request is kept, with its form body, for whoever started the server to read.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StandIns
{
	public sealed class WebServer : IDisposable
	{
		public sealed class Request
		{
			public string Method, Host, Path, Query, Body;
		}

		readonly string m_root;
		readonly TcpListener m_listener;
		public readonly ConcurrentQueue<Request> Requests = new ConcurrentQueue<Request>();

		public WebServer(string root, int port = 0)
		{
			m_root = Path.GetFullPath(root);
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			Task.Run(Accept);
		}

		public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }
		public string ProxyAddress { get { return "http://127.0.0.1:" + Port; } }

		public static void Main(string[] args)
		{
			if (args.Length < 1) { Console.WriteLine("usage: WebServer FOLDER [PORT]"); return; }
			using (var server = new WebServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080))
			{
				Console.WriteLine("Serving " + server.m_root + " on " + server.ProxyAddress + "; set http_proxy to it. Enter ends.");
				Console.ReadLine();
			}
		}

		async Task Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = await m_listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					Request request = Read(stream);
					if (request == null) return;
					Requests.Enqueue(request);
					Answer(stream, request);
				}
				catch (IOException) { }
			}
		}

		static string ReadLine(Stream stream)
		{
			var line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n') if (b != '\r') line.Append((char)b);
			return b < 0 && line.Length == 0 ? null : line.ToString();
		}

		static Request Read(Stream stream)
		{
			string first = ReadLine(stream);
			if (string.IsNullOrEmpty(first)) return null;
			string[] parts = first.Split(' ');
			var request = new Request { Method = parts[0] };
			int length = 0;
			string line;
			while (!string.IsNullOrEmpty(line = ReadLine(stream)))
			{
				int colon = line.IndexOf(':');
				if (colon < 0) continue;
				string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
				if (name == "host") request.Host = value;
				if (name == "content-length") length = int.Parse(value);
			}
			var body = new byte[length];
			for (int read = 0; read < length;)
			{
				int n = stream.Read(body, read, length - read);
				if (n <= 0) break;
				read += n;
			}
			request.Body = Encoding.UTF8.GetString(body);
			Uri uri = new Uri(parts[1].StartsWith("/") ? "http://" + (request.Host ?? "localhost") + parts[1] : parts[1]);
			request.Host = uri.Host;
			request.Path = Uri.UnescapeDataString(uri.AbsolutePath);
			request.Query = uri.Query.TrimStart('?');
			return request;
		}

		void Answer(Stream stream, Request request)
		{
			string file = Path.GetFullPath(Path.Combine(m_root, request.Path.TrimStart('/')));
			if (!file.StartsWith(m_root)) Write(stream, "403 Forbidden", null, new byte[0]);
			else if (File.Exists(file + ".redirect")) Write(stream, "302 Found", "Location: " + File.ReadAllText(file + ".redirect").Trim(), new byte[0]);
			else if (File.Exists(file)) Write(stream, "200 OK", "Content-Type: " + ContentType(file), File.ReadAllBytes(file));
			else Write(stream, "404 Not Found", "Content-Type: text/html", Encoding.UTF8.GetBytes("<html><body>404 Not Found</body></html>"));
		}

		static string ContentType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": return "image/png";
				case ".jpg": case ".jpeg": return "image/jpeg";
				case ".html": return "text/html";
				default: return "text/plain";
			}
		}

		static void Write(Stream stream, string status, string header, byte[] body)
		{
			string head = "HTTP/1.1 " + status + "\r\n" + (header == null ? "" : header + "\r\n") +
				"Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] bytes = Encoding.ASCII.GetBytes(head);
			stream.Write(bytes, 0, bytes.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		public void Dispose() { m_listener.Stop(); }
	}
}
