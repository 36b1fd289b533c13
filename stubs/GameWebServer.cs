// Stand-in for the game's web server (http://apps.example/app/cfg.php and saveStats.php): a small
// HTTP server on 127.0.0.1. Start() points http_proxy at it, so WWW's requests to those fixed
// addresses arrive here in proxy form and never leave this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameWebServer
{
	static readonly object _lock = new object ();
	static GameWebServer _instance;

	// The config lines cfg.php serves, "key":"value" one a line. Lock it while changing it.
	public Dictionary<string, string> Config = new Dictionary<string, string> ();
	public int Port;
	// While set, saveStats.php answers 404, as a stats server that is down.
	public volatile bool Down;

	List<string> _received = new List<string> ();
	TcpListener _listener;

	// Starts the server once per process; later calls return the running instance.
	public static GameWebServer Start ()
	{
		lock (_lock) {
			if (_instance == null) {
				GameWebServer s = new GameWebServer ();
				s._listener = new TcpListener (IPAddress.Loopback, 0);
				s._listener.Start ();
				s.Port = ((IPEndPoint)s._listener.LocalEndpoint).Port;
				Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + s.Port);
				new Thread (s.Listen) { IsBackground = true }.Start ();
				_instance = s;
			}
			return _instance;
		}
	}

	// Each data value saveStats.php received, URL-decoded, in order.
	public List<string> ReceivedData {
		get { lock (_received) return new List<string> (_received); }
	}

	void Listen ()
	{
		while (true) {
			TcpClient c = _listener.AcceptTcpClient ();
			new Thread (() => Serve (c)) { IsBackground = true }.Start ();
		}
	}

	void Serve (TcpClient c)
	{
		try {
			using (c) {
				NetworkStream s = c.GetStream ();
				StreamReader r = new StreamReader (s, Encoding.ASCII);
				// "GET http://apps.example/app/cfg.php?... HTTP/1.1", or a plain path.
				Uri uri = new Uri (new Uri ("http://apps.example"), r.ReadLine ().Split (' ') [1]);
				while (!string.IsNullOrEmpty (r.ReadLine ())) {}
				string body = null;
				if (uri.AbsolutePath == "/app/cfg.php") {
					StringBuilder b = new StringBuilder ();
					lock (Config)
						foreach (KeyValuePair<string, string> kv in Config) b.Append ("\"" + kv.Key + "\":\"" + kv.Value + "\"\n");
					body = b.ToString ();
				} else if (uri.AbsolutePath == "/app/saveStats.php" && !Down) {
					foreach (string p in uri.Query.TrimStart ('?').Split ('&'))
						if (p.StartsWith ("data="))
							lock (_received) _received.Add (WebUtility.UrlDecode (p.Substring (5)));
					body = "OK";
				}
				byte[] data = Encoding.UTF8.GetBytes (body ?? "Not Found");
				byte[] head = Encoding.ASCII.GetBytes ("HTTP/1.1 " + (body != null ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
				s.Write (head, 0, head.Length);
				s.Write (data, 0, data.Length);
			}
		} catch (Exception) {
			// A client that hangs up early must not take the process down.
		}
	}
}
