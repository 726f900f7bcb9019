// Stand-in backend server replacement for LanreRo: listens on 127.0.0.1 and answers POST {prefix}/{Service.Name}
// (or {prefix}/{Service}/{Name}) with JSON, as the app's JsonClient sends it. Business outcomes are HTTP 200
// with Status/IsValid in the body; an unknown service is 404. E-mails and SMS are printed to the console.
// Usage: Stubs.Server [--port 5080] [--data file.json] [--required-version x.y.z] [--mandatory]
using System.IO.Compression;
using Newtonsoft.Json;
using Stubs.Server;

int port = 5080;
string dataPath = null, requiredVersion = null;
bool mandatory = false;
for (int i = 0; i < args.Length; i++)
{
	switch (args[i])
	{
		case "--port": port = int.Parse(args[++i]); break;
		case "--data": dataPath = Path.GetFullPath(args[++i]); break;
		case "--required-version": requiredVersion = args[++i]; break;
		case "--mandatory": mandatory = true; break;
		default: Console.Error.WriteLine("unknown argument: " + args[i]); return 2;
	}
}

var baseUrl = $"http://127.0.0.1:{port}";
var store = new Store(Path.Combine(AppContext.BaseDirectory, "data.json"), dataPath, baseUrl);
store.Data.RequiredVersion.Version = requiredVersion ?? store.Data.RequiredVersion.Version;
store.Data.RequiredVersion.Mandatory |= mandatory;
var handlers = new Handlers(store);

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.UseUrls(baseUrl);
var app = builder.Build();

app.MapGet("/media/{name}", (string name) =>
{
	var file = Path.Combine(AppContext.BaseDirectory, "media", Path.GetFileName(name));
	return File.Exists(file) ? Results.File(file, "image/" + Path.GetExtension(file).TrimStart('.')) : Results.NotFound();
});

app.MapPost("/{**path}", async (HttpContext ctx, string path) =>
{
	var parts = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
	var service = parts.Length == 0 ? "" : parts[^1].Contains('.') || parts.Length < 2 ? parts[^1] : parts[^2] + "." + parts[^1];
	if (!handlers.Services.TryGetValue(service, out var handler))
	{
		Console.WriteLine($"POST /{path} -> 404 (unknown service)");
		return Results.NotFound("Unknown service: " + service);
	}
	var input = ctx.Request.Headers.ContentEncoding.ToString().Contains("gzip") ? new GZipStream(ctx.Request.Body, CompressionMode.Decompress) : ctx.Request.Body;
	var body = await new StreamReader(input).ReadToEndAsync();
	try
	{
		string json;
		lock (store)
		{
			json = JsonConvert.SerializeObject(handler(body), Store.Json);
		}
		Console.WriteLine($"POST {service} -> 200");
		return Results.Content(json, "application/json; charset=utf-8");
	}
	catch (Exception ex)
	{
		Console.WriteLine($"POST {service} -> 500 {ex.Message}");
		return Results.Text(ex.Message, statusCode: 500);
	}
});

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine(
	$"LanreRo stand-in server listening on {baseUrl}/ (data: {dataPath ?? "data.json, in memory"}; required app version {store.Data.RequiredVersion.Version}{(store.Data.RequiredVersion.Mandatory ? ", mandatory" : "")})"));
app.Run();
return 0;
