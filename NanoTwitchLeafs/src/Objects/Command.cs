/*
 * Holds one stored chat command: trigger text, type name, color or effect value and point cost,
 * keyed by ID.
 */
using SQLite;

namespace NanoTwitchLeafs.Objects
{
    public class Command
    {
        [PrimaryKey]
        public int ID { get; set; }
        public string CMD { get; set; }
        public string Type { get; set; }
        public string ValueColor { get; set; }
        public string ValueEffect { get; set; }
        public int Points { get; set; }
    }
}
