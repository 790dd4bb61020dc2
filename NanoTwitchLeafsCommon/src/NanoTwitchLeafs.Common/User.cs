/*
 * Describes a client as last seen: ping time, app version and branch, license state, channel,
 * location and message type. MessageTypeEnum lists the event kinds it shares with analytics
 * messages.
 */
using System;

namespace NanoTwitchLeafs.Common {
    public class User {
        public DateTimeOffset LastPing { get; set; }
        public string AppVersion { get; set; }
        public string AppBranch { get; set; }
        public bool HasValidLicense { get; set; }
        public string Channel { get; set; }
        public string Location { get; set; }
        public string MessageType { get; set; }


        /// <summary>
        /// Leaves every property at its default, so the object can be filled through the setters.
        /// </summary>
        public User() { }
        public User(DateTimeOffset lastPing,
                    string appVersion,
                    string appBranch,
                    bool hasValidLicense,
                    string channel,
                    string location,
                    MessageTypeEnum messageType) {
            LastPing        = lastPing;
            AppVersion      = appVersion;
            AppBranch       = appBranch;
            HasValidLicense = hasValidLicense;
            Channel         = channel;
            Location        = location;
            // The enum is stored as its name, so Stop becomes "Stop", and a value with no named
            // member gives null.
            MessageType     = Enum.GetName(typeof(MessageTypeEnum), messageType);
        }
    }

    public enum MessageTypeEnum {
        Ping = 0,
        Start = 1,
        Stop = 2,
        Error = 3,
        Info = 4
    }
}
