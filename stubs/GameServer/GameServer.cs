// Stand-in for the game's server, not that server: it keeps each user's saved games and serves them back.
//   mono GameServer.exe PORT FOLDER
// Listens on 127.0.0.1:PORT, reached as a proxy (the game keeps its own address: http_proxy=http://127.0.0.1:PORT).
// GET /game-user/<id>: that user's record, {"id", "data": [{"data", "date"}, ...]} newest first; 404, empty, when unknown.
// POST /game-user/<id> with the form field data: puts {data, date} first in that user's record, kept as FOLDER/<id>.json.
// One request a connection: the answer says so to a proxy's client too (Proxy-Connection), or Mono sends the next request on it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

public static class GameServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]).Join();
    }

    /// <summary>Serves on a background thread until the process ends.</summary>
    public static Thread Start(int port, string folder)
    {
        Directory.CreateDirectory(folder);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("game server on 127.0.0.1:" + port + ", records in " + folder);
        var thread = new Thread(() => { while (true) using (var client = listener.AcceptTcpClient()) Answer(client.GetStream(), folder); });
        thread.IsBackground = true;
        thread.Start();
        return thread;
    }

    static void Answer(NetworkStream stream, string folder)
    {
        string[] request = ReadLine(stream).Split(' ');
        int length = 0;
        for (string header; (header = ReadLine(stream)).Length > 0;)
        {
            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
            if (header.StartsWith("Expect: 100-continue", StringComparison.OrdinalIgnoreCase)) Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
        }
        var body = new byte[length];
        for (int read = 0; read < length;) read += stream.Read(body, read, length - read);

        string path = new Uri(new Uri("http://localhost/"), request[1]).AbsolutePath;
        string id = path.StartsWith("/game-user/") ? path.Substring(11) : null;
        string file = id != null && id.Length > 0 && id.All(char.IsLetterOrDigit) ? Path.Combine(folder, id + ".json") : null;
        string status = "404 Not Found", answer = string.Empty;
        if (file != null && request[0] == "POST")
        {
            string data = Encoding.UTF8.GetString(body).Split('&').Select(f => f.Split(new[] { '=' }, 2))
                .Where(f => f[0] == "data").Select(f => Uri.UnescapeDataString(f[1].Replace('+', ' '))).FirstOrDefault();
            if (data != null)
            {
                var record = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject { ["id"] = id, ["data"] = new JArray() };
                ((JArray)record["data"]).Insert(0, new JObject { ["data"] = data, ["date"] = DateTime.UtcNow.ToString("o") });
                File.WriteAllText(file, record.ToString());
            }
            else status = "400 Bad Request";
        }
        if (file != null && File.Exists(file) && status != "400 Bad Request")
        {
            status = "200 OK";
            answer = JObject.Parse(File.ReadAllText(file)).ToString(Newtonsoft.Json.Formatting.None);
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer);
        Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n");
        stream.Write(bytes, 0, bytes.Length);
    }

    static string ReadLine(NetworkStream stream)
    {
        var line = new StringBuilder();
        for (int b; (b = stream.ReadByte()) >= 0 && b != '\n';) if (b != '\r') line.Append((char)b);
        return line.ToString();
    }

    static void Write(NetworkStream stream, string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
    }
}
