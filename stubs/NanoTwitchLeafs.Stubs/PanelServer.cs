// Stand-in for a set of Nanoleaf panels: their local HTTP API on 127.0.0.1, with the auth token and the effects
// it was started with. Lists the effects, selects one of them or sets a colour, and prints and keeps each change.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace NanoTwitchLeafs.Stubs;

public sealed class PanelServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly string _token;
    private readonly List<string> _effects;

    /// <summary>Port 0 takes a free port.</summary>
    public PanelServer(int port, string token, IEnumerable<string> effects)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Port = port;
        _token = token;
        _effects = effects.ToList();
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        _listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public int Port { get; }
    public string SelectedEffect { get; private set; }

    public (int Hue, int Saturation, int Brightness) Color { get; private set; }

    private static int Value(JsonElement state, string name) => state.GetProperty(name).GetProperty("value").GetInt32();

    private void Serve()
    {
        try
        {
            while (true) Handle(_listener.GetContext());
        }
        catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException) { }
    }

    private void Handle(HttpListenerContext context)
    {
        var (request, response) = (context.Request, context.Response);
        var prefix = $"/api/v1/{_token}/";
        var body = new StreamReader(request.InputStream).ReadToEnd();
        response.StatusCode = 204;
        if (!request.Url!.AbsolutePath.StartsWith(prefix))
        {
            response.StatusCode = 401;
        }
        else switch (request.HttpMethod + " " + request.Url.AbsolutePath[prefix.Length..])
        {
            case "GET effects/effectsList":
                response.StatusCode = 200;
                response.OutputStream.Write(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(_effects)));
                break;
            case "PUT effects":
                var name = JsonDocument.Parse(body).RootElement.GetProperty("select").GetString();
                if (_effects.Contains(name)) SelectedEffect = name;
                else response.StatusCode = 404;
                Console.WriteLine(response.StatusCode == 404 ? $"[panels] no effect '{name}'" : $"[panels] effect: {name}");
                break;
            case "PUT state":
                var state = JsonDocument.Parse(body).RootElement;
                // This stub needs hue, sat and brightness together, each with a value; the
                // Nanoleaf API also takes any one of them alone.
                Color = (Value(state, "hue"), Value(state, "sat"), Value(state, "brightness"));
                Console.WriteLine($"[panels] colour: hue {Color.Hue}, saturation {Color.Saturation}, brightness {Color.Brightness}");
                break;
            default:
                // Other paths, such as the panel info at the token root, give 404 here, while the
                // Nanoleaf API answers them.
                response.StatusCode = 404;
                break;
        }
        response.Close();
    }

    public void Dispose() => _listener.Close();
}
