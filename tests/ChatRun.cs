using System;
using System.IO;
using NanoTwitchLeafs.Controller;
using NanoTwitchLeafs.Objects;
using NanoTwitchLeafs.Stubs;
using Newtonsoft.Json;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    /// <summary>The program's classes joined as App joins them, on the shipped Settings.json pointed at the stand-ins.</summary>
    internal sealed class ChatRun : IDisposable
    {
        /// <summary>
        /// Port 0 lets each run listen on its own port; Settings is pointed at whatever Port
        /// reports.
        /// </summary>
        public ChatServer Chat { get; } = new ChatServer(0);
        /// <summary>
        /// The token must match the AuthToken set in the constructor, or the panels refuse the
        /// program's requests.
        /// </summary>
        public PanelServer Panels { get; } = new PanelServer(0, "token", new[] { "Flames", "Northern Lights" });
        public AppSettings Settings { get; }
        /// <summary>
        /// A fresh temp file per run keeps one test's commands out of another's.
        /// </summary>
        public CommandRepository Commands { get; } = new CommandRepository(Path.GetTempFileName());

        public ChatRun()
        {
            // Settings.json is read from the working directory; only the chat and panel connection
            // fields are overridden below, so every other setting is the shipped one.
            Settings = JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText("Settings.json"));
            (Settings.ChatHost, Settings.ChatPort, Settings.ChannelName, Settings.BotName) = ("127.0.0.1", Chat.Port, "streamer", "nanobot");
            (Settings.NanoSettings.Address, Settings.NanoSettings.Port, Settings.NanoSettings.AuthToken) = ("127.0.0.1", Panels.Port, "token");
        }

        public void Start()
        {
            var twitchController = new TwitchController(Settings);
            new CommandLogicController(Settings, twitchController, Commands, new NanoController(Settings.NanoSettings));
            twitchController.Connect();
        }

        /// <summary>Types a message in chat and returns the program's next answer.</summary>
        public string Type(string username, string message)
        {
            Chat.Say(username, message);
            // Waits up to 10 seconds for a reply; on timeout the test fails, naming the message
            // that went unanswered.
            Assert.True(Chat.Sent.TryTake(out var answer, 10000), "no answer to " + message);
            return answer;
        }

        /// <summary>Commands are handled in order: once help is answered, what was typed before it is done.</summary>
        public void Sync()
        {
            // Uses its own username so this help request cannot be confused with the viewer's
            // commands.
            Assert.Contains("Active Commands", Type("sync", "!nano help"));
        }

        public void Dispose()
        {
            Chat.Dispose();
            Panels.Dispose();
        }
    }
}
