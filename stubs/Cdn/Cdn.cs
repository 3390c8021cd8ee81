// Stand-in for the media server (cdn.media.example): serves a folder's files over HTTP on a
// loopback address, Range requests included (206 and Content-Range), through ASP.NET Core's
// static files. A request for cdn.media.example reaches it when it is set as the HTTP proxy.
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class Cdn
{
    public static WebApplication Start(string folder, string url)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add(url);
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.GetFullPath(folder)) });
        app.Start();
        return app;
    }

    /// <summary>Usage: FOLDER [URL], the URL defaulting to http://127.0.0.1:8080.</summary>
    public static void Main(string[] args)
    {
        var app = Start(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8080");
        System.Console.WriteLine("serving " + args[0] + " on " + string.Join(" ", app.Urls));
        app.WaitForShutdown();
    }
}
