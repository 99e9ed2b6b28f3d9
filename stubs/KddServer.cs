// Stand-in for the web service kdd (kdd.asmx), which shares templates and serves the online update.
// A small SOAP 1.1 (document/literal, namespace http://tempuri.org/) server on HttpListener at
// http://localhost:8080/kdd.asmx, doing its four calls on files under the data folder given as its
// first argument:
//   shared/NNNNNN.xml + .txt   uploaded templates and their "title (user)", oldest first
//   update/version.txt         the release's version; update/files/ its files, served under
//                              /update/ with HTTP Range (206) for FileDownload's threads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

class KddServer
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Tns = "http://tempuri.org/";
    static string Data;

    static void Main(string[] args)
    {
        Data = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
        Directory.CreateDirectory(Path.Combine(Data, "shared"));
        Directory.CreateDirectory(Path.Combine(Data, "update", "files"));
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(args.Length > 1 ? args[1] : "http://localhost:8080/");
        listener.Start();
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            ThreadPool.QueueUserWorkItem(delegate { Handle(ctx); });
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        try
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path.StartsWith("/update/"))
                ServeFile(ctx, Path.Combine(Data, "update", "files", Path.GetFileName(Uri.UnescapeDataString(path))));
            else if (path == "/kdd.asmx" && ctx.Request.HttpMethod == "POST")
                Call(ctx);
            else if (path == "/kdd.asmx")
                Reply(ctx, 200, "text/plain", Encoding.UTF8.GetBytes("kdd"));
            else
                Reply(ctx, 404, "text/plain", new byte[0]);
        }
        catch (Exception ex)
        {
            try { Reply(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message)); } catch { }
        }
    }

    static void Call(HttpListenerContext ctx)
    {
        XDocument request = XDocument.Load(ctx.Request.InputStream);
        XElement call = request.Root.Element(Soap + "Body").Elements().First();
        Func<string, string> arg = name => (string)call.Element(Tns + name) ?? "";
        string op = call.Name.LocalName;
        object result;
        switch (op)
        {
            case "Upload": result = Upload(arg("comp"), arg("user"), arg("title"), arg("txt")); break;
            case "View": result = View(); break;
            case "Download": result = File.ReadAllText(Shared()[int.Parse(arg("id"))] + ".xml"); break;
            case "Update": result = Update(arg("version"), ctx.Request.Url); break;
            default: throw new InvalidOperationException("unknown call " + op);
        }
        XElement value = new XElement(Tns + (op + "Result"));
        if (result is string[])
            value.Add(((string[])result).Select(s => new XElement(Tns + "string", s)));
        else
            value.Value = result is bool ? ((bool)result ? "true" : "false") : (string)result;
        XDocument response = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
            new XElement(Soap + "Body", new XElement(Tns + (op + "Response"), value))));
        Reply(ctx, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(response.ToString()));
    }

    static string[] Shared()
    {
        return Directory.GetFiles(Path.Combine(Data, "shared"), "*.xml").Select(f => f.Substring(0, f.Length - 4)).OrderBy(f => f).ToArray();
    }

    static readonly object UploadLock = new object();

    static bool Upload(string comp, string user, string title, string txt)
    {
        lock (UploadLock)
        {
            string name = Path.Combine(Data, "shared", Shared().Length.ToString("D6"));
            File.WriteAllText(name + ".txt", title + " (" + user + ")");
            File.WriteAllText(name + ".xml", txt);
        }
        return true;
    }

    static string[] View()
    {
        return Shared().Select(f => File.ReadAllText(f + ".txt")).ToArray();
    }

    static string[] Update(string version, Uri url)
    {
        string file = Path.Combine(Data, "update", "version.txt");
        Version have;
        if (!File.Exists(file) || (Version.TryParse(version, out have) && have >= new Version(File.ReadAllText(file).Trim())))
            return new string[0];
        string files = Path.Combine(Data, "update", "files");
        return Directory.GetFiles(files).OrderBy(f => f)
            .Select(f => "http://" + url.Authority + "/update/" + Uri.EscapeDataString(Path.GetFileName(f))).ToArray();
    }

    static void ServeFile(HttpListenerContext ctx, string file)
    {
        if (!File.Exists(file))
        {
            Reply(ctx, 404, "text/plain", new byte[0]);
            return;
        }
        byte[] all = File.ReadAllBytes(file);
        string range = ctx.Request.Headers["Range"];
        if (range == null || !range.StartsWith("bytes="))
        {
            Reply(ctx, 200, "application/octet-stream", all);
            return;
        }
        // Only a single "bytes=from-to" range is read here. A suffix range such as "bytes=-500",
        // which HTTP defines as the last 500 bytes, fails to parse and gets a 500 reply.
        string[] part = range.Substring(6).Split('-');
        long from = long.Parse(part[0]);
        long to = part[1].Length > 0 ? Math.Min(long.Parse(part[1]), all.Length - 1) : all.Length - 1;
        ctx.Response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + all.Length);
        Reply(ctx, 206, "application/octet-stream", all.Skip((int)from).Take((int)(to - from + 1)).ToArray());
    }

    static void Reply(HttpListenerContext ctx, int status, string type, byte[] body)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }
}
