// Stand-in for the servers the game talks to (its high-score server, the lottery banner service,
// the odds service): answers GET /NAME, whatever its query, with the file NAME from stubs/server/,
// or 404 where there is none, and keeps each request's path and query.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly List<string> requests = new List<string>();
    public readonly string url;

    public GameServer(int port)
    {
        url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(serve);
    }

    /// <summary>A loopback port that nothing listens on now.</summary>
    public static int freePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public List<string> getRequests()
    {
        lock (requests) return new List<string>(requests);
    }

    async Task serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync().ConfigureAwait(false); }
            catch (Exception) { return; }
            lock (requests) requests.Add(context.Request.Url.PathAndQuery);
            string file = Path.Combine(AppContext.BaseDirectory, "server", Path.GetFileName(context.Request.Url.AbsolutePath));
            bool found = File.Exists(file);
            context.Response.StatusCode = found ? 200 : 404;
            byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose() { listener.Close(); }
}
