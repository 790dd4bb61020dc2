// Stand-in for Twitch's chat server (IRC) on 127.0.0.1: takes PASS, NICK and JOIN, answers PING, sends what
// Say is given to the joined channel as a viewer's PRIVMSG, and prints and keeps each PRIVMSG the program sends.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

namespace NanoTwitchLeafs.Stubs;

public sealed class ChatServer : IDisposable
{
    private readonly TcpListener _listener;
    private readonly List<StreamWriter> _joined = new();
    private readonly ManualResetEventSlim _anyJoined = new();

    public ChatServer(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
    public string Channel { get; private set; }
    /// <summary>The text of each PRIVMSG the program sent, in order.</summary>
    public BlockingCollection<string> Sent { get; } = new();

    private void Accept()
    {
        try
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (Exception e) when (e is SocketException or InvalidOperationException) { }
    }

    private void Serve(TcpClient client)
    {
        using var stream = client.GetStream();
        var reader = new StreamReader(stream);
        var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
        var nick = "";
        try
        {
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                var parts = line.Split(' ', 2);
                var argument = parts.Length > 1 ? parts[1] : "";
                switch (parts[0])
                {
                    case "NICK":
                        nick = argument;
                        // Real Twitch also sends 002 to 004 and the MOTD lines after 001, and
                        // rejects a bad PASS token; this stub sends only 001 and accepts any
                        // token.
                        Write(writer, $":tmi.twitch.tv 001 {nick} :Welcome, GLHF!");
                        break;
                    case "JOIN":
                        Channel = argument.TrimStart('#');
                        // After the JOIN echo, Twitch also sends the 353 and 366 name-list lines;
                        // this stub sends only the echo.
                        Write(writer, $":{nick}!{nick}@{nick}.tmi.twitch.tv JOIN #{Channel}");
                        lock (_joined) _joined.Add(writer);
                        _anyJoined.Set();
                        break;
                    case "PING":
                        Write(writer, "PONG " + argument);
                        break;
                    case "PRIVMSG":
                        var text = argument[(argument.IndexOf(':') + 1)..];
                        var whisper = text.StartsWith("/w ") ? text[3..].Split(' ', 2) : null;
                        Console.WriteLine(whisper == null ? $"[chat] {nick}: {text}" : $"[whisper to {whisper[0]}] {nick}: {whisper[1]}");
                        Sent.Add(text);
                        break;
                }
            }
        }
        catch (IOException) { }
        lock (_joined) _joined.Remove(writer);
    }

    /// <summary>A viewer's chat message to the joined channel; waits up to 10 s for the program to join.</summary>
    public void Say(string username, string message)
    {
        if (!_anyJoined.Wait(10000)) Console.WriteLine("[chat] nobody has joined yet");
        lock (_joined)
        {
            // Goes to every joined connection under the last joined Channel; Twitch delivers a
            // message only to clients in that channel.
            foreach (var writer in _joined) Write(writer, $":{username}!{username}@{username}.tmi.twitch.tv PRIVMSG #{Channel} :{message}");
        }
    }

    private static void Write(StreamWriter writer, string line)
    {
        lock (writer) writer.WriteLine(line);
    }

    public void Dispose() => _listener.Stop();
}
