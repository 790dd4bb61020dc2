using SQLite;

namespace NanoTwitchLeafs.Objects
{
    /// <summary>
    /// sqlite-net maps this class by its name, so renaming it changes which table is read.
    /// </summary>
    public class phantombot_points
    {
        /// <summary>
        /// Section 
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// Users Name - Primary Key 
        /// </summary>
        [PrimaryKey]
        public string Variable { get; set; }

        /// <summary>
        /// Current User Points
        /// </summary>
        public int Value { get; set; }
    }
}
