// Stand-in for the servers the app talks to (FKP portal and its URL lookup, LMS licence server, killswitch, channel/branding/IKEA,
// statistics/survey, Matomo, SFM fingerprint): one ASP.NET minimal-API program on 127.0.0.1. The app reaches it through
// UMAPPE_SERVER_URL, which replaces the host of each of its server URLs (ConfigManager): each service answers the paths the app
// sends it; the FKP portal lives under /fkp/, the address its URL lookup answers with.
// Start: dotnet run --project stubs/Servers -- [--urls http://127.0.0.1:5080] [--data <dir>]
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Servers;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}

DataFolder.Open(builder.Configuration["data"]);
FkpPortal.WriteImportCodes();

var app = builder.Build();

// base URL + relative path may join with "//" (the app's base URLs and paths are concatenated as strings)
app.Use((context, next) =>
{
    var path = context.Request.Path.Value;
    if (path != null && path.Contains("//"))
    {
        context.Request.Path = Regex.Replace(path, "/{2,}", "/");
    }
    return next();
});
app.UseRouting();

FkpPortal.Map(app);
LicenceServer.Map(app);
AppServices.Map(app);

app.Run();
