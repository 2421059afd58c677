using System;
using System.Data.SQLite;
using System.Globalization;

namespace CalvaVo
{
    // Local store of the signers known to be verified, looked up before the cloud database.
    internal class SignersStorage
    {
        private const string Table = "Signers";
        private const string SignerColumn = "Signer";
        private const string VoodooVerifiedColumn = "VoodooVerified";

        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture,
            "CREATE TABLE IF NOT EXISTS {0} ({1} TEXT PRIMARY KEY NOT NULL, {2} INTEGER NOT NULL)", Table, SignerColumn, VoodooVerifiedColumn);

        private readonly string _filePath;

        internal SignersStorage(string filePath)
        {
            _filePath = filePath;
            // The schema is registered before any connection opens, so a new file gets the table.
            // An existing file without the table makes the query throw, and the lookup answers 0.
            Storage.SetFileSchema(filePath, CreateTable);
        }

        /// <summary>
        /// Returns the stored VoodooVerified value. It returns 0 when the signer has no row, when
        /// the value is NULL or when SQLite throws, so 0 also covers a failed lookup.
        /// </summary>
        internal int IsSignerVoodooVerified(string signer)
        {
            try
            {
                using (SQLiteConnection connection = Storage.GetConnection(_filePath))
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    // "@{2}" gives the parameter @Signer. The helper adds the '@' to the bare name
                    // passed below.
                    command.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM {1} WHERE {2} = @{2}", VoodooVerifiedColumn, Table, SignerColumn);
                    Storage.SetStringTypeCommandParameters(command, SignerColumn, signer);
                    object result = command.ExecuteScalar();
                    return result == null || result == DBNull.Value ? 0 : Convert.ToInt32(result);
                }
            }
            catch (SQLiteException)
            {
                return 0;
            }
        }
    }
}
