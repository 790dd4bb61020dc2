using System;

namespace NanoTwitchLeafs.Objects
{
    public class PointsDatabaseSettings : NotifyObject
    {
        /// <summary>
        /// Bot Type
        /// </summary>
        public string BotType { get => Get<string>(() => BotType); set => Set(() => BotType, value); }

        /// <summary>
        /// Are points enabled
        /// </summary>
        public bool ArePointsEnabled { get => Get<bool>(() => ArePointsEnabled); set => Set(() => ArePointsEnabled, value); }

        /// <summary>
        /// Is SQLite
        /// </summary>
        public bool IsSQLite { get => Get<bool>(() => IsSQLite); set => Set(() => IsSQLite, value); }

        /// <summary>
        /// SQLItePath
        /// </summary>
        public string SQLitePath { get => Get<string>(() => SQLitePath); set => Set(() => SQLitePath, value); }

        /// <summary>
        /// Database URL
        /// </summary>
        public string Url { get => Get<string>(() => Url); set => Set(() => Url, value); }

        /// <summary>
        /// Database Name
        /// </summary>
        public string DatabaseName { get => Get<string>(() => DatabaseName); set => Set(() => DatabaseName, value); }

        /// <summary>
        /// Database Username
        /// </summary>
        public string Username { get => Get<string>(() => Username); set => Set(() => Username, value); }

        /// <summary>
        /// Database Password
        /// </summary>
        public string Password { get => Get<string>(() => Password); set => Set(() => Password, value); }
    }
}
