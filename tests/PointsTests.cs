/*
 * Checks point charges against PhantomBot's phantombot_points table in both SQLite and MySQL.
 * Balances are stored as text, and !fire costs 25. A viewer with too few points is refused and
 * keeps them. A viewer with 100 points gets the effect and is left with 75.
 */
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using NanoTwitchLeafs.Objects;
using SQLite;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    /// <summary>PhantomBot's phantombot_points keeps each viewer's points as text; a command costs 25 of them.</summary>
    public class PointsTests
    {
        /// <summary>
        /// Points settings are set before Start so the command logic reads them. sqlitePath stays
        /// empty on the MySQL path.
        /// </summary>
        private static ChatRun StartRun(bool isSQLite, string sqlitePath = "")
        {
            var run = new ChatRun();
            var points = run.Settings.PointsDatabaseSettings;
            (points.ArePointsEnabled, points.IsSQLite, points.SQLitePath) = (true, isSQLite, sqlitePath);
            (points.Url, points.DatabaseName, points.Username, points.Password) = ("127.0.0.1", "phantombot", "phantombot", "phantombot");
            run.Commands.Insert(new Command { ID = 0, CMD = "!fire", Type = "Effect", ValueColor = "", ValueEffect = "Flames", Points = 25 });
            run.Start();
            return run;
        }

        [Fact]
        public void SQLitePointsPayForACommandAndTooFewAreRefused()
        {
            var path = Path.GetTempFileName();
            var database = new SQLiteConnection(path);
            // Rows use an empty section, and the viewer name goes in variable.
            database.Execute("CREATE TABLE phantombot_points (section TEXT, variable TEXT, value TEXT, UNIQUE(section, variable))");
            // rich has 100 points and poor has 10, which is below the 25 that !fire costs.
            database.Execute("INSERT INTO phantombot_points VALUES ('', 'rich', '100'), ('', 'poor', '10')");
            using var run = StartRun(true, path);

            // The refusal is the reply, and the panels stay untouched.
            Assert.Equal("Sorry @poor! You dont have enough Points to do that!", run.Type("poor", "!fire"));
            Assert.Null(run.Panels.SelectedEffect);
            run.Chat.Say("rich", "!fire");
            run.Sync();
            Assert.Equal("Flames", run.Panels.SelectedEffect);
            // rich paid 25, so 100 becomes 75; poor still has 10.
            Assert.Equal(new[] { "75", "10" }, new[] { "rich", "poor" }.Select(user => database.ExecuteScalar<string>("SELECT value FROM phantombot_points WHERE variable = ?", user)));
        }

        [Fact]
        public void MySqlPointsArePaidInPhantombotPoints()
        {
            using var connection = new MySqlConnection("SERVER=127.0.0.1;DATABASE=phantombot;UID=phantombot;PASSWORD=phantombot;");
            connection.Open();
            // Deletes the viewer's earlier row so every run starts from 100.
            new MySqlCommand("CREATE TABLE IF NOT EXISTS phantombot_points (section VARCHAR(255), variable VARCHAR(255), value TEXT);" +
                             "DELETE FROM phantombot_points WHERE variable = 'mysqlviewer';" +
                             "INSERT INTO phantombot_points VALUES ('', 'mysqlviewer', '100');", connection).ExecuteNonQuery();
            using var run = StartRun(false);

            run.Chat.Say("mysqlviewer", "!fire");
            run.Sync();
            Assert.Equal("Flames", run.Panels.SelectedEffect);
            // The stored balance is text, so the check compares it to "75".
            Assert.Equal("75", new MySqlCommand("SELECT value FROM phantombot_points WHERE variable = 'mysqlviewer'", connection).ExecuteScalar());
        }
    }
}
