// Stand-in for the game's promotion server: answers each GET or POST with the file at the
// request's path under a folder, or 404.
using System.IO;
using System.Net;
using System.Threading;

public class AdServer
{
    readonly HttpListener listener = new HttpListener();

    /// <summary>
    /// Serves folder at url, a prefix such as "http://127.0.0.1:8765/".
    /// </summary>
    public AdServer(string folder, string url)
    {
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                if (File.Exists(path))
                {
                    byte[] answer = File.ReadAllBytes(path);
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }
}
