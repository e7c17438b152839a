// Stand-in for the game's web server (remote config, level and vehicle data, promo images, feedback form, push registration).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Serves the files under dataDir by URL path ("/games/init" also finds games/init.json), answers
/// 404 for anything else, and records and prints every POST before answering it the same way
/// (the feedback form and the push registration have their answer files under dataDir).
/// </summary>
public class GameServer
{
	public class Request
	{
		public string Method;
		public string Path;   // path and query
		public string Body;
		public override string ToString () { return Method + " " + Path + " " + Body; }
	}

	/// <summary>Every POST received, in order. Lock it when reading while the server runs.</summary>
	public readonly List<Request> Requests = new List<Request> ();
	public string BaseUrl;

	readonly string dataDir;
	HttpListener listener;
	Thread thread;

	public GameServer (string dataDir)
	{
		this.dataDir = Path.GetFullPath (dataDir);
	}

	/// <summary>Starts listening on 127.0.0.1 and returns the base URL, e.g. "http://127.0.0.1:8085". Port 0 picks a free port.</summary>
	public string Start (int port = 0)
	{
		if (port == 0) {
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
		}
		BaseUrl = "http://127.0.0.1:" + port;
		listener = new HttpListener ();
		listener.Prefixes.Add (BaseUrl + "/");
		listener.Start ();
		thread = new Thread (Serve) { IsBackground = true, Name = "GameServer" };
		thread.Start ();
		return BaseUrl;
	}

	public void Stop ()
	{
		if (listener == null)
			return;
		listener.Close ();
		listener = null;
		thread.Join (1000);
	}

	void Serve ()
	{
		HttpListener l = listener;
		while (l.IsListening) {
			HttpListenerContext context;
			try {
				context = l.GetContext ();
			} catch (Exception) {
				return; // stopped
			}
			try {
				Handle (context);
			} catch (Exception e) {
				Console.WriteLine ("[server] error: " + e.Message);
			}
		}
	}

	void Handle (HttpListenerContext context)
	{
		HttpListenerRequest req = context.Request;
		string path = req.Url.AbsolutePath;
		int status = 404;
		byte[] answer = Encoding.UTF8.GetBytes ("not found");
		string type = "text/plain";

		if (req.HttpMethod == "POST") {
			string body;
			using (StreamReader reader = new StreamReader (req.InputStream, req.ContentEncoding))
				body = reader.ReadToEnd ();
			Request r = new Request { Method = "POST", Path = req.Url.PathAndQuery, Body = body };
			lock (Requests)
				Requests.Add (r);
			Console.WriteLine ("[server] " + r);
		}
		string file = FindFile (path);
		if (file != null) {
			status = 200;
			answer = File.ReadAllBytes (file);
			type = file.EndsWith (".png") ? "image/png" : file.EndsWith (".json") ? "application/json" : "application/octet-stream";
		}

		HttpListenerResponse res = context.Response;
		res.StatusCode = status;
		res.ContentType = type;
		res.ContentLength64 = answer.Length;
		res.OutputStream.Write (answer, 0, answer.Length);
		res.Close ();
	}

	string FindFile (string urlPath)
	{
		string file = Path.GetFullPath (Path.Combine (dataDir, Uri.UnescapeDataString (urlPath).TrimStart ('/')));
		if (!file.StartsWith (dataDir + Path.DirectorySeparatorChar))
			return null;
		if (File.Exists (file))
			return file;
		if (File.Exists (file + ".json"))
			return file + ".json";
		return null;
	}
}
