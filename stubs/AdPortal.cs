// Stand-in for the advertisement portal, an ad service: an HTTP server here serving the ad list (ads.json) and the
// image it names. Start points the HTTP proxy setting at it, so the game's own address reaches it.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web;
using LitJson;

public static class AdPortal
{
    public static string list = Path.Combine(AppContext.BaseDirectory, "stubs", "ads.json");
    static HttpListener server;

    public static void Start()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:8642");
        if (server == null)
        {
            server = new HttpListener();
            server.Prefixes.Add("http://+:8642/");
            server.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }
    }

    static void Serve()
    {
        while (true)
        {
            HttpListenerContext c = server.GetContext();
            string path = c.Request.Url.AbsolutePath;
            string file = !File.Exists(list) ? null
                : path == "/advertisement_portal/api/getAllAdvertisements" ? (HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd())["key"] == "getAds" ? list : null)
                : path == new Uri(JsonMapper.ToObject(File.ReadAllText(list))["image"].ToString()).AbsolutePath ? Path.Combine(Path.GetDirectoryName(list), Path.GetFileName(path))
                : null;
            c.Response.StatusCode = file == null ? 404 : 200;
            c.Response.Close(file == null ? new byte[0] : File.ReadAllBytes(file), false);
        }
    }
}
