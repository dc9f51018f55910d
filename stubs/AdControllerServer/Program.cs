// Stand-in for the ad switch server that the game asks for its on/off switches.
// Usage: AdControllerServer PORT [type=value ...], e.g. AdControllerServer 8087 adIcons=1 lineStore=0
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AdControllerServer
{
    /// <summary>
    /// Answers GET .../wadctrl.php?name=&amp;type=&amp;version= on 127.0.0.1, in origin or absolute (proxy) form, with
    /// the value set for that type, "0" for any other; anything else is 404.
    /// </summary>
    public class Server : IDisposable
    {
        readonly TcpListener _listener;
        readonly Dictionary<string, string> _values;

        public Server(int port, Dictionary<string, string> values)
        {
            _values = values;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Task.Run(Accept);
        }

        public int port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(client));
            }
        }

        void Answer(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                string body = request.Length == 3 && request[0] == "GET" ? Value(request[1]) : null;
                string head = body == null ? "404 Not Found" : "200 OK";
                body = body ?? "not found";
                var response = string.Format("HTTP/1.1 {0}\r\nContent-Type: text/plain\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n{2}", head, Encoding.UTF8.GetByteCount(body), body);
                var bytes = Encoding.UTF8.GetBytes(response);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        string Value(string target)
        {
            var uri = new Uri(new Uri("http://localhost/"), target);
            if (!uri.AbsolutePath.EndsWith("/wadctrl.php", StringComparison.Ordinal))
            {
                return null;
            }
            foreach (var pair in uri.Query.TrimStart('?').Split('&'))
            {
                var kv = pair.Split('=', 2);
                if (kv[0] == "type" && kv.Length == 2 && _values.TryGetValue(Uri.UnescapeDataString(kv[1]), out var value))
                {
                    return value;
                }
            }
            return "0";
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            var values = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                var kv = args[i].Split('=', 2);
                values[kv[0]] = kv.Length == 2 ? kv[1] : "";
            }
            using (var server = new Server(int.Parse(args[0]), values))
            {
                Console.WriteLine("Ad switch server on http://127.0.0.1:{0}/wadctrl.php", server.port);
                Task.Delay(-1).Wait();
            }
        }
    }
}
