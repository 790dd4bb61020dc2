/*
 * Implements the point contract over phantombot_points rows through a DatabaseController created
 * from a database path. Every lookup calls Load and scans the returned list. A username with no
 * row yields a new, unsaved row holding 0 points.
 */
using System.Collections.Generic;
using NanoTwitchLeafs.Controller;
using NanoTwitchLeafs.Objects;

namespace NanoTwitchLeafs.Repositories
{
    public class PointsRepository : IPointRepository
    {
        private readonly DatabaseController<phantombot_points> _dbController;

        /// <summary>
        /// Holds the list from the latest GetList call; nothing else in this class reads it.
        /// </summary>
        private List<phantombot_points> _points;

        public PointsRepository(string databasePath)
        {
            _dbController = new DatabaseController<phantombot_points>(databasePath);
        }
        public List<phantombot_points> GetList()
        {
            _points = _dbController.Load();
            return _points;
        }
        /// <summary>
        /// Compares Variable by exact, case-sensitive equality and returns the first match.
        /// Example: with rows for "ann" and "bob", the name "Bob" matches neither and gets a new
        /// row for "Bob" with Value 0.
        /// </summary>
        public phantombot_points GetByUserName(string userName)
        {
            List<phantombot_points> userlist = GetList();
            foreach (var points in userlist)
            {
                if (points.Variable == userName)
                {
                    return points;
                }
            }
            return new phantombot_points()
            {
                Section = null,
                Variable = userName,
                Value = 0
            };
        }

        public void Update(phantombot_points points)
        {
            _dbController.Update(points);
        }

        public void Insert(phantombot_points points)
        {
            _dbController.Save(points);
        }

        public void Delete(phantombot_points points)
        {
            _dbController.Delete(points);
        }

        public void ClearAll()
        {
            _dbController.ClearTable();
        }

        /// <summary>
        /// Gives 0 for a username without a row.
        /// </summary>
        public int GetPoints(string username)
        {
            var user = GetByUserName(username);
            return user.Value;
        }

        /// <summary>
        /// Puts the total on the row found or created by GetByUserName and passes it to Update,
        /// never Insert.
        /// </summary>
        public void WritePoints(string username, int points)
        {
            var user = GetByUserName(username);
            user.Value = points;
            Update(user);
        }
    }
}
