namespace NanoTwitchLeafs.Objects
{
    /// <summary>
    /// Every property gives its type's default until set: commands and cooldown off, Cooldown and
    /// Port 0, Address and AuthToken null. Each set raises PropertyChanged, even when the value is
    /// unchanged.
    /// </summary>
    public class NanoSettings : NotifyObject
    {
        /// <summary>
        /// Are Chat Commands enabled
        /// </summary>
        public bool CommandsEnabled { get => Get<bool>(() => CommandsEnabled); set => Set(() => CommandsEnabled, value); }

        /// <summary>
        /// Is the Cooldown enabled
        /// </summary>
        public bool CooldownEnabled { get => Get<bool>(() => CooldownEnabled); set => Set(() => CooldownEnabled, value); }

        /// <summary>
        /// Cooldown in Seconds
        /// </summary>
        public int Cooldown { get => Get<int>(() => Cooldown); set => Set(() => Cooldown, value); }

        /// <summary>
        /// Nanoleaf Address
        /// </summary>
        public string Address { get => Get<string>(() => Address); set => Set(() => Address, value); }

        /// <summary>
        /// Nanoleaf Port
        /// </summary>
        public int Port { get => Get<int>(() => Port); set => Set(() => Port, value); }

        /// <summary>
        /// Nanoleaf Auth Token
        /// </summary>
        public string AuthToken { get => Get<string>(() => AuthToken); set => Set(() => AuthToken, value); }
    }
}
