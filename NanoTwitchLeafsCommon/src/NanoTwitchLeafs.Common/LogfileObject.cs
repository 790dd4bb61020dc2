/*
 * Holds one log entry: a timestamp and username paired with an array of message lines. The
 * constructor keeps the array reference it is given.
 */
using System;

namespace NanoTwitchLeafs.Common
{
    public class LogfileObject
    {
        public DateTimeOffset TimeStamp { get; set; }
        public string Username { get; set; }
        public string[] LogMessage { get; set; }

        public LogfileObject(DateTimeOffset timeStamp, string username, string[] logMessage)
        {
            TimeStamp = timeStamp;
            Username = username;
            LogMessage = logMessage;
        }


    }
}
