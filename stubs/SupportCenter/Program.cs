// STAND-IN for the support centre's server (not the real service): keeps the calls in memory.
// POST (form fields ClientID, Desc) queues a call and answers its number in the queue;
// GET ?ClientID=<id> answers that client's calls, one a line: number<TAB>time<TAB>Desc.
// Usage: SupportCenter.exe <prefix, e.g. http://localhost:8765/supportcenter/>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

class Program
{
    class Call { public string ClientID, Time, Desc; }

    static void Main(string[] args)
    {
        var calls = new List<Call>();
        var listener = new HttpListener();
        listener.Prefixes.Add(args[0]);
        listener.Start();
        Console.WriteLine("Support centre stand-in listening on " + args[0]);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            var answer = new StringBuilder();
            if (ctx.Request.HttpMethod == "POST")
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var fields = new Dictionary<string, string>();
                foreach (string pair in body.Split('&'))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    if (kv.Length == 2)
                        fields[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = Uri.UnescapeDataString(kv[1].Replace('+', ' '));
                }
                string clientID, desc;
                if (fields.TryGetValue("ClientID", out clientID) && fields.TryGetValue("Desc", out desc))
                {
                    calls.Add(new Call { ClientID = clientID, Time = DateTime.Now.ToString("HH:mm"), Desc = desc });
                    answer.Append(calls.Count);
                }
                else
                    ctx.Response.StatusCode = 400;
            }
            else
            {
                string clientID = ctx.Request.QueryString["ClientID"] ?? "";
                for (int i = 0; i < calls.Count; i++)
                    if (calls[i].ClientID == clientID)
                        answer.AppendFormat("{0}\t{1}\t{2}\n", i + 1, calls[i].Time, calls[i].Desc);
            }
            byte[] data = Encoding.UTF8.GetBytes(answer.ToString());
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
