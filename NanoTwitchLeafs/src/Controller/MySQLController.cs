/*
 * Reads and writes user point totals in the MySQL table phantombot_points, where the variable
 * column holds the username and the value column the points. One connection is built from the
 * constructor arguments and kept for the object's lifetime. Each operation opens it, runs one
 * parameterized command and closes it again. GetPoints and WritePoints map the interface onto
 * Select and UpdateValue, while Insert adds a row that UpdateValue could later change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using MySql.Data.MySqlClient;

namespace NanoTwitchLeafs.Controller
{
    public class MySqlController : IPointRepository
    {
        /// <summary>
        /// Created once in the constructor and opened and closed around every command instead of
        /// staying open between calls.
        /// </summary>
        private readonly MySqlConnection _connection;
        /// <summary>
        /// These are read only when the constructor builds the connection string, so setting them
        /// afterwards does not change _connection.
        /// </summary>
        public string Address { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }

        private readonly ILog _logger = LogManager.GetLogger(typeof(MySqlController));

        public MySqlController(string address, string database, string user, string password)
        {
            Address = address;
            Database = database;
            User = user;
            Password = password;

            // Example: address "host", database "bot", user "u" and password "p" give
            // SERVER=host;DATABASE=bot;UID=u;PASSWORD=p;.
            var connectionInformation = "SERVER=" + Address + ";DATABASE=" + database + ";UID=" + User + ";PASSWORD=" + Password + ";";
            _connection = new MySqlConnection(connectionInformation);
        }

        /// <summary>
        /// Opens and then closes the connection only to produce the debug log lines; the result of
        /// OpenConnection is not checked.
        /// </summary>
        private void TestConnection()
        {
            _logger.Debug("[MySql] Test - Open Connection ...");
            OpenConnection();
            _logger.Debug("[MySql] Test - Close Connection ...");
            CloseConnection();
        }

        /// <summary>
        /// Returns false instead of throwing when the server rejects the open, and callers skip
        /// their command on false. Only MySqlException is caught, so any other exception reaches
        /// the caller.
        /// </summary>
        private bool OpenConnection()
        {
            try
            {
                _connection.Open();
                return true;
            }
            catch (MySqlException ex)
            {
                // Error numbers 0 and 1045 each get their own log line; any other number returns
                // false without logging.
                switch (ex.Number)
                {
                    case 0:
                        _logger.Info("[MySql] Cannot connect to server.");
                        break;
                    case 1045:
                        _logger.Error("[MySql] Invalid username/password, please try again");
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Logs the message and returns false if closing throws a MySqlException.
        /// </summary>
        private bool CloseConnection()
        {
            try
            {
                _connection.Close();
                return true;
            }
            catch (MySqlException ex)
            {
                _logger.Error(ex.Message, ex);
                return false;
            }
        }

        public void Insert(string username, int points)
        {
            // The section column is written as an empty string, and points are sent as text, the
            // same way UpdateValue stores them.
            var sqlInsert = "INSERT INTO phantombot_points (section, variable, value) VALUES('', @username, @points)";
            if (OpenConnection())
            {
                var cmd = new MySqlCommand(sqlInsert, _connection);
                cmd.Parameters.AddWithValue("@username", username);
                cmd.Parameters.AddWithValue("@points", points.ToString());
                cmd.ExecuteNonQuery();
                CloseConnection();
            }
        }

        public void UpdateValue(string username, int points)
        {
            // Sets the value on every row whose variable equals the username. When no row matches,
            // nothing is written and no error is raised, so a new user needs Insert first.
            var sqlUpdate = "UPDATE phantombot_points SET value=@points WHERE variable=@username";
            if(OpenConnection())
            {
                var cmd = new MySqlCommand()
                {
                    CommandText = sqlUpdate,
                    Connection = _connection
                };
                cmd.Parameters.AddWithValue("@points", points.ToString());
                cmd.Parameters.AddWithValue("@username", username);
                cmd.ExecuteNonQuery();
                CloseConnection();
            }
        }

        /// <summary>
        /// Returns the first value read for the username, or 0 when the connection fails or no row
        /// matches. A missing user and an unreachable server therefore both read as 0 points.
        /// </summary>
        public int Select(string username)
        {
            var sqlSelect = "SELECT value FROM phantombot_points WHERE variable=@username";
            List<int> values = new List<int>();

            _logger.Debug("[MySql] Open connection ...");

            //open connection
            if (!OpenConnection())
            {
                _logger.Error("[MySql] Couldn't Establish Database Connection!");
                return 0;
            }
            //Create Command
            var cmd = new MySqlCommand(sqlSelect, _connection);
            cmd.Parameters.AddWithValue("@username", username);
            //Create a data reader and execute the command
            var dataReader = cmd.ExecuteReader();
            //Read the data and return it
            _logger.Debug("[MySql] Read Data  ...");
            // Collects every matching row, but only the first one is returned.
            while (dataReader.Read())
            {
                values.Add(dataReader.GetInt32(0));
            }

            _logger.Debug("[MySql] Close Data Reader ...");
            dataReader.Close();

            _logger.Debug("[MySql] Close connection ...");
            CloseConnection();

            // Logged as an error even when the user simply has no row yet.
            if (values.Count < 1)
            {
                _logger.Error("[MySql] Error on getting Points from Database!");
                return 0;
            }

            var returnValue = values[0];
            _logger.Debug("[MySql] Return Points ...");
            return returnValue;
        }

        public int GetPoints(string username)
        {
            return Select(username);
        }

        /// <summary>
        /// Calls only UpdateValue, so points written for a user without a row are not stored.
        /// </summary>
        public void WritePoints(string username, int points)
        {
            UpdateValue(username, points);
        }
    }
}
