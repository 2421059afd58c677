/*
 * Deletes every stored command line with one statement on a fresh connection. A SQLite error is
 * swallowed, so callers can't tell a failed clear from a successful one.
 */
using System.Data.SQLite;

namespace CalvaVo
{
    internal partial class CommandLineStorage
    {
        /// <summary>
        /// Removes every command line entry from the database.
        /// </summary>
        internal void ClearAll()
        {
            try
            {
                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(StorageSql.DeleteAllCommandLines, dbConnection))
                {
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (SQLiteException)
            {
            }
        }
    }
}
