using System.Data.SQLite;
using System.Globalization;

namespace CalvaVo
{
    internal partial class QuarantineStorage
    {
        // Removes every row of the quarantine log.
        internal void ClearAll()
        {
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText = string.Format(CultureInfo.InvariantCulture, "DELETE FROM {0}", QuarantineLog);
                    command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException)
            {
            }
        }
    }
}
