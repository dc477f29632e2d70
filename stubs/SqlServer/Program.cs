// Stand-in for SQL Server: the listener. Accepts TDS connections (default 127.0.0.1:1433) and runs
// each on its own PostgreSQL connection.
// Usage: SqlServerStandIn [--port 1433] [--pg "Host=127.0.0.1;Database=enterprise;..."]
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        int port = 1433;
        string pg = "Host=127.0.0.1;Port=5432;Database=enterprise;Username=enterprise;Password=enterprise;Pooling=false";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--pg") pg = args[i + 1];
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            var thread = new Thread(() =>
            {
                using (client) new Session(client.GetStream(), pg).Run();
            }) { IsBackground = true };
            thread.Start();
        }
    }
}
