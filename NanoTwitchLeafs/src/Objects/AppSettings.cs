namespace NanoTwitchLeafs.Objects
{
    /// <summary>
    /// Filled from Settings.json by Newtonsoft through the setters. Each property is stored and
    /// read through NotifyObject's Get and Set, keyed by the property itself. ChatHost and ChatPort
    /// are used as given to open the chat connection. BotToken is expected without the "oauth:"
    /// prefix.
    /// </summary>
    public class AppSettings : NotifyObject
    {
        /// <summary>
        /// Nanoleaf Settings
        /// </summary>
        public NanoSettings NanoSettings { get => Get<NanoSettings>(() => NanoSettings); set => Set(() => NanoSettings, value); }

        /// <summary>
        /// Answer in Whispers instead of the Chat
        /// </summary>
        public bool WhisperMode { get => Get<bool>(() => WhisperMode); set => Set(() => WhisperMode, value); }

        /// <summary>
        /// PhantomBot Points Database
        /// </summary>
        public PointsDatabaseSettings PointsDatabaseSettings { get => Get<PointsDatabaseSettings>(() => PointsDatabaseSettings); set => Set(() => PointsDatabaseSettings, value); }

        /// <summary>
        /// Twitch Channel
        /// </summary>
        public string ChannelName { get => Get<string>(() => ChannelName); set => Set(() => ChannelName, value); }

        /// <summary>
        /// Bot Name
        /// </summary>
        public string BotName { get => Get<string>(() => BotName); set => Set(() => BotName, value); }

        /// <summary>
        /// Bot OAuth Token
        /// </summary>
        public string BotToken { get => Get<string>(() => BotToken); set => Set(() => BotToken, value); }

        /// <summary>
        /// Chat Server Host
        /// </summary>
        public string ChatHost { get => Get<string>(() => ChatHost); set => Set(() => ChatHost, value); }

        /// <summary>
        /// Chat Server Port
        /// </summary>
        public int ChatPort { get => Get<int>(() => ChatPort); set => Set(() => ChatPort, value); }
    }
}
