/*
 * Speaks IRC to the Twitch chat server over a raw TCP socket. Connect logs in with the bot token
 * and name, joins the channel and starts a background reader thread. That thread parses each chat
 * line into user and text and raises OnChatMessageReceived on itself, not on the UI thread. Both
 * threads write through Send, which locks the shared writer. _writer stays null until Connect
 * succeeds, so every send depends on a successful Connect.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using NanoTwitchLeafs.Objects;

namespace NanoTwitchLeafs.Controller
{
    public class TwitchController
    {
        /// <summary>
        /// Example: ":viewer!viewer@host PRIVMSG #streamer :!fire" gives group 1 "viewer" and group
        /// 2 "!fire". Lines of any other form do not match.
        /// </summary>
        private static readonly Regex PrivMsg = new Regex(@"^:(\w+)!\S+ PRIVMSG #\S+ :(.*)$");
        private readonly Logger _logger = Logger.Instance;
        private readonly AppSettings _settings;
        private StreamWriter _writer;

        public event Action<string, string> OnChatMessageReceived;

        public TwitchController(AppSettings settings)
        {
            _settings = settings;
        }

        public void Connect()
        {
            try
            {
                var stream = new TcpClient(_settings.ChatHost, _settings.ChatPort).GetStream();
                // AutoFlush sends each command at once, and IRC lines end in CR LF.
                _writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                Send("PASS oauth:" + _settings.BotToken);
                Send("NICK " + _settings.BotName);
                Send("JOIN #" + _settings.ChannelName);
                // A background thread does not keep the process alive after the window closes.
                new Thread(() => Read(new StreamReader(stream))) { IsBackground = true }.Start();
                _logger.WriteSystemMessage($"[Twitch] Joined #{_settings.ChannelName} on {_settings.ChatHost}:{_settings.ChatPort}");
            }
            catch (Exception ex) when (ex is SocketException || ex is ArgumentException)
            {
                _logger.WriteSystemMessage("[Twitch] Could not connect to the Chat: " + ex.Message);
            }
        }

        private void Read(StreamReader reader)
        {
            try
            {
                string line;
                // ReadLine returns null once the server closes the stream, which ends the loop
                // without a log line.
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("PING"))
                    {
                        // Echoes the rest of the ping, so "PING :tmi.twitch.tv" is answered with
                        // "PONG :tmi.twitch.tv". The line then reaches the regex, which does not
                        // match it.
                        Send("PONG" + line.Substring(4));
                    }
                    var match = PrivMsg.Match(line);
                    // A handler exception is caught per message, so one failing command does not
                    // stop the reader loop.
                    try
                    {
                        if (match.Success) OnChatMessageReceived?.Invoke(match.Groups[1].Value, match.Groups[2].Value);
                    }
                    catch (Exception ex)
                    {
                        _logger.WriteSystemMessage("[Twitch] Could not handle the Chat Message: " + ex.Message);
                    }
                }
            }
            catch (IOException ex)
            {
                _logger.WriteSystemMessage("[Twitch] Chat Connection lost: " + ex.Message);
            }
        }

        public void SendMessageToChat(string message)
        {
            Send($"PRIVMSG #{_settings.ChannelName} :{message}");
        }

        public void SendWhisper(string username, string message)
        {
            // A whisper is sent as a /w command inside the channel message.
            SendMessageToChat($"/w {username} {message}");
        }

        private void Send(string line)
        {
            // Locks because the reader thread's PONG replies and sends from other threads share
            // this writer.
            lock (_writer)
            {
                _writer.WriteLine(line);
            }
        }
    }
}
