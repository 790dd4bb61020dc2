/*
 * Wraps a SQLite table of Command rows. Every read loads the whole table, and lookup by name is a
 * linear search over that list.
 */
using System.Collections.Generic;
using System.Linq;
using NanoTwitchLeafs.Objects;

namespace NanoTwitchLeafs.Controller
{
    public class CommandRepository
    {
        private readonly DatabaseController<Command> _dbController;

        public CommandRepository(string databasePath)
        {
            _dbController = new DatabaseController<Command>(databasePath);
        }

        public List<Command> GetList()
        {
            return _dbController.Load();
        }

        public Command GetByCommandName(string commandName)
        {
            // Exact, case-sensitive match; returns the first match in table order, or null when
            // none matches.
            return GetList().FirstOrDefault(command => command.CMD == commandName);
        }

        public void Insert(Command command)
        {
            _dbController.Save(command);
        }

        /// <summary>
        /// Removes every row but keeps the table, so Insert works straight after.
        /// </summary>
        public void ClearAll()
        {
            _dbController.ClearTable();
        }
    }
}
