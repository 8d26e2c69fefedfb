// Stand-in for a Philips Hue bridge's HTTPS "clip v2" API (the real device is not available here).
// Serves the resources from bridge.json, applies PUTs in memory and hands changes out through a
// per-key long-poll event stream. The app keys it gives out are kept in appkeys.txt beside the data
// file, so that they still work after a restart.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace HueBridge;

public sealed class HueBridgeServer : IDisposable
{
    private const string ResourcePrefix = "/clip/v2/resource/";
    private static readonly TimeSpan LinkWindow = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan PollTimeout = TimeSpan.FromSeconds(10);

    private readonly object gate = new object();
    private readonly object logGate = new object();
    private readonly TextWriter log;
    private readonly string keysFile;                                           // one app key a line
    private readonly Dictionary<string, List<JsonObject>> resources;            // type -> resources, file order
    private readonly Dictionary<string, List<JsonObject>> queues = new();       // app key -> undelivered events
    private readonly Dictionary<string, TaskCompletionSource> waiters = new();  // app key -> wake-up for a poll
    private DateTime linkUntil = DateTime.MinValue;
    private WebApplication app;

    public int Port { get; private set; }

    private HueBridgeServer(Dictionary<string, List<JsonObject>> resources, string keysFile, TextWriter log)
    {
        this.resources = resources;
        this.keysFile = keysFile;
        this.log = log ?? TextWriter.Null;
        if (File.Exists(keysFile))
        {
            foreach (string key in File.ReadAllLines(keysFile).Where(k => k.Length > 0))
            {
                queues[key] = new List<JsonObject>();
            }
        }
    }

    public static HueBridgeServer Start(int port, string dataFile, TextWriter log)
    {
        dataFile ??= Path.Combine(AppContext.BaseDirectory, "bridge.json");
        string keysFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFile)), "appkeys.txt");
        var server = new HueBridgeServer(LoadResources(dataFile), keysFile, log);

        var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        // No console lifetime: Ctrl+C / SIGTERM keep their default meaning, and in-process users
        // don't get their signals taken over.
        builder.Services.AddSingleton<IHostLifetime, PlainLifetime>();
        var certificate = MakeCertificate();
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps(certificate)));

        server.app = builder.Build();
        server.app.Run(server.HandleAsync);
        server.app.StartAsync().GetAwaiter().GetResult();
        server.Port = new Uri(server.app.Urls.First()).Port;
        return server;
    }

    public void Link()
    {
        lock (gate)
        {
            linkUntil = DateTime.UtcNow + LinkWindow;
        }
        Log("link button pressed");
    }

    /// <summary>Changes a resource as if it had changed in the room, and queues the event.</summary>
    public void Set(string type, string id, string json)
    {
        JsonObject patch;
        try
        {
            patch = JsonNode.Parse(json) as JsonObject;
        }
        catch (JsonException e)
        {
            throw new ArgumentException("not valid JSON: " + e.Message);
        }
        if (patch == null)
        {
            throw new ArgumentException("the change must be a JSON object");
        }
        lock (gate)
        {
            var resource = Find(type, id) ?? throw new KeyNotFoundException($"no resource {type}/{id}");
            Apply(resource, type, id, patch);
            Log($"SET {type}/{id} {json}");
        }
    }

    public void Dispose()
    {
        if (app == null)
        {
            return;
        }
        app.StopAsync(TimeSpan.FromSeconds(5)).GetAwaiter().GetResult();
        ((IDisposable)app).Dispose();
        app = null;
    }

    // ---- HTTP ----

    private async Task HandleAsync(HttpContext ctx)
    {
        string body;
        using (var reader = new StreamReader(ctx.Request.Body))
        {
            body = await reader.ReadToEndAsync();
        }
        string path = ctx.Request.Path.Value?.TrimEnd('/') ?? "";
        string method = ctx.Request.Method;

        if (method == "POST" && path == "/api")
        {
            // The request body is not read: unlike the Hue bridge, which returns a clientkey only
            // when generateclientkey is true, this stub always returns one, and it is never stored
            // or checked.
            await Reply(ctx, 200, CreateKey());
            return;
        }

        string key = ctx.Request.Headers["hue-application-key"].ToString();
        bool known;
        lock (gate)
        {
            known = queues.ContainsKey(key);
        }
        if (!known)
        {
            await Reply(ctx, 403, Errors("unauthorized user"));
            return;
        }

        if (method == "GET" && path == "/eventstream/clip/v2")
        {
            // The bridge answers this path with a Server-Sent Events stream that stays open; this
            // stub instead answers once with a plain JSON array of the queued events, or an empty
            // array after ten seconds, so a client must poll again.
            await PollAsync(ctx, key);
            return;
        }

        string[] parts = path.StartsWith(ResourcePrefix) ? path.Substring(ResourcePrefix.Length).Split('/') : new string[0];
        if (method == "GET" && parts.Length == 1)
        {
            JsonNode reply = null;
            lock (gate)
            {
                if (resources.TryGetValue(parts[0], out var list))
                {
                    reply = Data(list.Select(r => r.DeepClone()).ToArray());
                }
            }
            await Reply(ctx, reply == null ? 404 : 200, reply ?? Errors("Not Found"));
        }
        else if (method == "GET" && parts.Length == 2)
        {
            JsonNode reply = null;
            lock (gate)
            {
                var resource = Find(parts[0], parts[1]);
                if (resource != null)
                {
                    reply = Data(resource.DeepClone());
                }
            }
            await Reply(ctx, reply == null ? 404 : 200, reply ?? Errors("Not Found"));
        }
        else if (method == "PUT" && parts.Length == 2)
        {
            await Reply(ctx, Put(parts[0], parts[1], body, out var reply), reply);
        }
        else
        {
            await Reply(ctx, 404, Errors("Not Found"));
        }
    }

    private JsonNode CreateKey()
    {
        lock (gate)
        {
            if (DateTime.UtcNow > linkUntil)
            {
                return new JsonArray(new JsonObject
                {
                    ["error"] = new JsonObject { ["type"] = 101, ["address"] = "", ["description"] = "link button not pressed" },
                });
            }
            string key = Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant();
            string clientKey = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            queues[key] = new List<JsonObject>();
            File.AppendAllText(keysFile, key + Environment.NewLine);
            Log("new app key " + key);
            return new JsonArray(new JsonObject
            {
                ["success"] = new JsonObject { ["username"] = key, ["clientkey"] = clientKey },
            });
        }
    }

    private int Put(string type, string id, string body, out JsonNode reply)
    {
        lock (gate)
        {
            var resource = Find(type, id);
            if (resource == null)
            {
                reply = Errors("Not Found");
                return 404;
            }
            JsonObject patch = null;
            try
            {
                patch = JsonNode.Parse(body) as JsonObject;
            }
            catch (JsonException)
            {
            }
            if (patch == null)
            {
                reply = Errors("body must be a JSON object");
                return 400;
            }

            // The bridge plays dynamics as a timed transition; this stub drops it and applies the
            // new state at once.
            patch.Remove("dynamics");  // a transition, not state
            // On the bridge a scene recall also sets the member lights to the scene's values; this
            // stub only marks the scene active as static, whatever action was asked, and leaves
            // the lights unchanged.
            if (type == "scene" && patch.Remove("recall"))
            {
                patch["status"] = new JsonObject { ["active"] = "static" };
            }
            else if (type == "smart_scene" && patch.Remove("recall"))
            {
                // A smart scene is set active here even for a deactivate action, which the bridge
                // would honour.
                patch["state"] = "active";
            }
            // Unlike the bridge, no field is checked: any members in the body are merged into the
            // resource and echoed in the event.
            Apply(resource, type, id, patch);
            Log($"PUT {type}/{id} {body}");
            reply = Data(new JsonObject { ["rid"] = id, ["rtype"] = type });
            return 200;
        }
    }

    private async Task PollAsync(HttpContext ctx, string key)
    {
        using var cancel = CancellationTokenSource.CreateLinkedTokenSource(ctx.RequestAborted, app.Lifetime.ApplicationStopping);
        DateTime deadline = DateTime.UtcNow + PollTimeout;
        var events = new JsonArray();
        try
        {
            while (true)
            {
                Task wake;
                lock (gate)
                {
                    var queue = queues[key];
                    if (queue.Count > 0)
                    {
                        foreach (var e in queue)
                        {
                            events.Add(e);
                        }
                        queue.Clear();
                        break;
                    }
                    if (!waiters.TryGetValue(key, out var waiter))
                    {
                        waiters[key] = waiter = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                    }
                    wake = waiter.Task;
                }
                TimeSpan left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                {
                    break;
                }
                await Task.WhenAny(wake, Task.Delay(left, cancel.Token));
                cancel.Token.ThrowIfCancellationRequested();
            }
            await Reply(ctx, 200, events);
        }
        catch (OperationCanceledException)
        {
            // client went away or the server is stopping: end quietly
        }
    }

    // ---- state (callers hold the lock) ----

    private JsonObject Find(string type, string id)
    {
        return resources.TryGetValue(type, out var list) ? list.FirstOrDefault(r => (string)r["id"] == id) : null;
    }

    /// <summary>Merges the change into the resource and queues one update event per app key; the
    /// event carries each changed top-level member as it is after the merge.</summary>
    private void Apply(JsonObject resource, string type, string id, JsonObject patch)
    {
        patch.Remove("id");
        patch.Remove("type");
        Merge(resource, patch);

        string now = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        foreach (var (key, queue) in queues)
        {
            var item = new JsonObject { ["id"] = id, ["type"] = type };
            foreach (var (name, _) in patch)
            {
                item[name] = resource[name]?.DeepClone();  // the member as it is after the merge
            }
            queue.Add(new JsonObject
            {
                ["creationtime"] = now,
                ["data"] = new JsonArray(item),
                ["id"] = Guid.NewGuid().ToString(),
                ["type"] = "update",
            });
            if (waiters.Remove(key, out var waiter))
            {
                waiter.TrySetResult();
            }
        }
    }

    private static void Merge(JsonObject target, JsonObject patch)
    {
        foreach (var (name, value) in patch)
        {
            if (value is JsonObject inner && target[name] is JsonObject existing)
            {
                Merge(existing, inner);
            }
            else
            {
                target[name] = value?.DeepClone();
            }
        }
    }

    // ---- helpers ----

    private static Dictionary<string, List<JsonObject>> LoadResources(string file)
    {
        var root = JsonNode.Parse(File.ReadAllText(file)).AsObject();
        var result = new Dictionary<string, List<JsonObject>>();
        foreach (var (type, list) in root)
        {
            result[type] = list.AsArray().Select(r => r.DeepClone().AsObject()).ToList();
        }
        return result;
    }

    private static JsonObject Data(params JsonNode[] items)
    {
        return new JsonObject { ["errors"] = new JsonArray(), ["data"] = new JsonArray(items) };
    }

    private static JsonObject Errors(string description)
    {
        return new JsonObject
        {
            ["errors"] = new JsonArray(new JsonObject { ["description"] = description }),
            ["data"] = new JsonArray(),
        };
    }

    private static Task Reply(HttpContext ctx, int status, JsonNode body)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json";
        return ctx.Response.WriteAsync(body.ToJsonString());
    }

    private void Log(string line)
    {
        lock (logGate)
        {
            log.WriteLine(line);
            log.Flush();
        }
    }

    public static X509Certificate2 MakeCertificate()
    {
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var request = new CertificateRequest("CN=Hue bridge stand-in", key, HashAlgorithmName.SHA256);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        // Round trip through PKCS#12 so the private key is usable by SslStream (needed on Linux).
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pkcs12), null);
    }

    private sealed class PlainLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }
}
