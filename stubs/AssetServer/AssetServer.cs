// Stand-in for the asset server (ps1.domain) and the shop's web pages: serves the files of a
// folder by path, whatever the host, so it also answers proxy-form requests, and answers
// /mail.php by appending the message to an outbox file.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public sealed class AssetServer : IDisposable
{
    static readonly string[] MailFields = { "name", "email", "text", "udid" };
    readonly HttpListener listener = new HttpListener();
    readonly string folder, outbox;

    public AssetServer(string folder, int port, string outbox)
    {
        this.folder = folder;
        this.outbox = outbox;
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
        HttpListenerResponse response = context.Response;
        byte[] body;
        if (path == "/mail.php")
        {
            string[] values = Array.ConvertAll(MailFields, f => context.Request.QueryString[f] ?? "");
            int empty = Array.IndexOf(values, "");
            if (empty < 0)
                lock (this) File.AppendAllText(outbox, string.Join("\t", values) + "\n");
            body = Encoding.UTF8.GetBytes(empty < 0 ? "OK" : "ERROR: " + MailFields[empty] + " is empty");
        }
        else
        {
            string file = Path.Combine(folder, path.TrimStart('/'));
            response.StatusCode = File.Exists(file) ? 200 : 404;
            body = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
        }
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
        response.Close();
    }

    public void Dispose() => listener.Close();
}
