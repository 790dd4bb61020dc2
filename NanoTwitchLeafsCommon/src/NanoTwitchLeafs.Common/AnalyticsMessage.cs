/*
 * Carries one analytics event: app version and branch, license state, channel, event kind and free
 * text, with a timestamp. The constructor sets every value; afterwards only TimeStamp and Channel
 * can change.
 */
using System;

namespace NanoTwitchLeafs.Common {
    public class AnalyticsMessage {
        public DateTimeOffset TimeStamp { get; set; }
        public string AppVersion { get; }
        public string AppBranch { get; }
        public bool HasValidLicense { get; }
        public string Channel { get; set; }
        public MessageTypeEnum MessageType { get; }
        public string Message { get; }

        public AnalyticsMessage(string appVersion,
                                string appBranch,
                                bool hasValidLicense,
                                string channel,
                                MessageTypeEnum messageType,
                                DateTimeOffset timeStamp,
                                string message = "")
        {
            AppVersion = appVersion;
            AppBranch = appBranch;
            HasValidLicense = hasValidLicense;
            Channel = channel;
            MessageType = messageType;
            // When the caller omits it, Message is the empty string rather than null.
            Message = message;
            TimeStamp = timeStamp;
        }
    }
}
