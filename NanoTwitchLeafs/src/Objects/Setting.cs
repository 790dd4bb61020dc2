using SQLite;

namespace NanoTwitchLeafs.Objects
{
    public class Setting
    {
        /// <summary>
        /// Primary Key and Setting Name
        /// </summary>
        [PrimaryKey]
        public string Name { get; set; }
        /// <summary>
        /// Stored as text; callers convert to and from other types.
        /// </summary>
        public string Value { get; set; }
    }
}
