// Stand-in for the game's server (not the real one). Listens on 127.0.0.1:1234 and uses the
// game's own packet layout (AddProtocol, AnalyzeProtocol). Login (code 1, "name&password&") answers
// 1 when that name was registered with that password, else 0; register (code 2) answers 1 when the
// name is new and keeps it in memory, else 0. A line typed here, "N body", goes to every client as a
// code-N packet.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

var users = new ConcurrentDictionary<string, string>();
var clients = new List<Socket>();
var listener = new TcpListener(IPAddress.Loopback, 1234);
listener.Start();
Console.WriteLine("game server on 127.0.0.1:1234; type N body to send a code-N packet to every client");
new Thread(() =>
{
    while (true)
    {
        var client = listener.AcceptSocket();
        lock (clients)
            clients.Add(client);
        new Thread(() => Serve(client)) { IsBackground = true }.Start();
    }
}) { IsBackground = true }.Start();

for (string line; (line = Console.ReadLine()) != null;)
{
    string[] parts = line.Split(' ', 2);
    if (!int.TryParse(parts[0], out int code))
    {
        Console.WriteLine("type N body, for example: 3 hello all");
        continue;
    }
    lock (clients)
        clients.ForEach(client => Send(client, code, parts.Length > 1 ? parts[1] : ""));
}
Thread.Sleep(Timeout.Infinite);

void Serve(Socket client)
{
    var buffer = new byte[1024];
    try
    {
        for (int count; (count = client.Receive(buffer)) > 0;)
        {
            byte[] packet = buffer.Take(count).ToArray();
            int code = AnalyzeProtocol.decodHeadBtyes(packet);
            string body = Encoding.UTF8.GetString(AnalyzeProtocol.decodContendBtyes(packet));
            Console.WriteLine($"received {code} {body}");
            string[] fields = body.Split('&');
            if (code == 1)
                Send(client, 1, users.TryGetValue(fields[0], out string password) && password == fields[1] ? "1" : "0");
            if (code == 2)
                Send(client, 2, users.TryAdd(fields[0], fields[1]) ? "1" : "0");
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("client dropped: " + e.Message);
    }
    lock (clients)
        clients.Remove(client);
}

void Send(Socket client, int code, string body)
{
    client.Send(AddProtocol.IncodeCommand(code, body));
    Console.WriteLine($"sent {code} {body}");
}
