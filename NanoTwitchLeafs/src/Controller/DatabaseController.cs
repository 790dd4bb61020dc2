/*
 * Thin generic wrapper over one sqlite-net connection holding a single table for type T. The
 * constructor creates that table if it is missing, so later loads and saves can assume it exists.
 */
using System.Collections.Generic;
using SQLite;

namespace NanoTwitchLeafs.Controller
{
    public class DatabaseController<T> where T : new()
    {
        private readonly SQLiteConnection _connection;

        public DatabaseController(string databasePath)
        {
            _connection = new SQLiteConnection(databasePath);
            _connection.CreateTable<T>();
        }

        public List<T> Load()
        {
            // Materializes the whole table on every call; nothing is cached.
            return _connection.Table<T>().ToList();
        }

        public void Save(T item)
        {
            _connection.Insert(item);
        }

        public void Update(T item)
        {
            _connection.Update(item);
        }

        public void Delete(T item)
        {
            _connection.Delete(item);
        }

        public void ClearTable()
        {
            _connection.DeleteAll<T>();
        }
    }
}
