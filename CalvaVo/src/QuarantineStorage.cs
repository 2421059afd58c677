/*
 * Stores quarantine log records taken from ProcessItem objects in one SQLite table, QuarantineLog,
 * through the Storage helper. The constructor passes the CREATE TABLE text to Storage so the table
 * exists before any other method runs. AddQuarantineLog inserts one row per item,
 * GetQuarantineLogTable reads every row into a DataTable, RemoveItem deletes rows by path and
 * hash, and UpdateDatabaseFiles adds the VoodooAiComposite column when a table lacks it. Each
 * method gets its own connection from Storage.GetConnection for that call and disposes it
 * afterwards. An SQLiteException becomes false, an empty table, or nothing at all, while other
 * exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace CalvaVo
{
    internal partial class QuarantineStorage
    {
        /// <summary>
        /// Database file path given to the constructor and passed to Storage.GetConnection on every
        /// call; no connection is kept between calls.
        /// </summary>
        private readonly string _filePath;

        /// <summary>
        /// The table name and the column names used by every statement, parameter name and
        /// DataTable column below. Renaming a constant renames the column in new files, so it no
        /// longer matches files created with the old name.
        /// </summary>
        private const string QuarantineLog = "QuarantineLog";
        private const string TimeStamp = "TimeStamp";
        private const string User = "User";
        private const string Action = "Action";
        private const string FileType = "FileType";
        private const string ProcessName = "ProcessName";
        private const string ProcessPath = "ProcessPath";
        private const string ProcessHash = "ProcessHash";
        private const string ProcessPublisher = "ProcessPublisher";
        private const string CommandLine = "CommandLine";
        private const string FileSize = "FileSize";
        private const string ParentProcessName = "ParentProcessName";
        private const string ParentProcessPath = "ParentProcessPath";
        private const string UserManuallyAllowed = "UserManuallyAllowed";
        private const string UserFalsePositive = "UserFalsePositive";
        private const string ScanResult = "ScanResult";
        private const string VoodooAiComposite = "VoodooAiComposite";
        private const string WhitelistCloudResult = "WhitelistCloudResult";
        private const string SiriusLLMResult = "SiriusLLMResult";
        private const string FirewallStatus = "FirewallStatus";
        private const string ApplicationName = "ApplicationName";
        private const string WebApp = "WebApp";
        private const string UserWebApp = "UserWebApp";
        private const string VulnerableApp = "VulnerableApp";
        private const string UserVulnerableApp = "UserVulnerableApp";
        
        /// <summary>
        /// Built once when the type is initialised. {0} is the table and {1} to {24} are the
        /// columns in the argument order below, so adding a column needs a new placeholder and
        /// argument here and in the INSERT. The first seven columns (TimeStamp to ProcessHash) are
        /// NOT NULL, so an insert that binds NULL to any of them fails. IF NOT EXISTS leaves an
        /// existing table unchanged, which is why UpdateDatabaseFiles adds a missing column
        /// separately.
        /// </summary>
        internal static readonly string CreateTable =
            string.Format(CultureInfo.InvariantCulture,
                "CREATE TABLE IF NOT EXISTS {0} (" +
                "{1} DATETIME NOT NULL," +
                "{2} TEXT NOT NULL," +
                "{3} TEXT NOT NULL," +
                "{4} INTEGER NOT NULL," +
                "{5} TEXT NOT NULL," +
                "{6} TEXT NOT NULL," +
                "{7} TEXT NOT NULL," +
                "{8} TEXT," +
                "{9} TEXT," +
                "{10} INTEGER," +
                "{11} TEXT," +
                "{12} TEXT," +
                "{13} INTEGER," +
                "{14} INTEGER," +
                "{15} INTEGER," +
                "{16} REAL," +
                "{17} INTEGER," +
				"{18} INTEGER," +
                "{19} INTEGER," +
                "{20} TEXT," +
                "{21} INTEGER," +
                "{22} INTEGER," +
				"{23} INTEGER," +
                "{24} INTEGER)",
                QuarantineLog,
                TimeStamp,
                User,
                Action,
                FileType,
                ProcessName,
                ProcessPath,
                ProcessHash,
                ProcessPublisher,
                CommandLine,
                FileSize,
                ParentProcessName,
                ParentProcessPath,
                UserManuallyAllowed,
                UserFalsePositive,
                ScanResult,
                VoodooAiComposite,
                WhitelistCloudResult,
                SiriusLLMResult,
                FirewallStatus,
                ApplicationName,
                WebApp,
                UserWebApp,
                VulnerableApp,
                UserVulnerableApp);

        /// <summary>
        /// Applies CreateTable to the file at filePath before any read or write. Reopening an
        /// existing file keeps its current columns.
        /// </summary>
        internal QuarantineStorage(string filePath)
        {
            _filePath = filePath;
            Storage.SetFileSchema(filePath, CreateTable);
        }

        /// <summary>
        /// Returns true only when the INSERT reports exactly one affected row and false on an
        /// SQLiteException. A null item throws NullReferenceException, which is not caught.
        /// </summary>
        internal bool AddQuarantineLog(ProcessItem item)
        {
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // Each value placeholder is the column name prefixed with @, such as
                    // @ProcessPath. The Set calls below use the same constants, so each bound
                    // parameter matches its placeholder.
                    command.CommandText = string.Format(CultureInfo.InvariantCulture,
                        "INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24}) " +
                        "VALUES (@{1}, @{2}, @{3}, @{4}, @{5}, @{6}, @{7}, @{8}, @{9}, @{10}, @{11}, @{12}, @{13}, @{14}, @{15}, @{16}, @{17}, @{18}, @{19}, @{20}, @{21}, @{22}, @{23}, @{24})",
                        QuarantineLog,
                        TimeStamp,
                        User,
                        Action,
                        FileType,
                        ProcessName,
                        ProcessPath,
                        ProcessHash,
                        ProcessPublisher,
                        CommandLine,
                        FileSize,
                        ParentProcessName,
                        ParentProcessPath,
                        UserManuallyAllowed,
                        UserFalsePositive,
                        ScanResult,
                        VoodooAiComposite,
                        WhitelistCloudResult,
                        SiriusLLMResult,
                        FirewallStatus,
                        ApplicationName,
                        WebApp,
                        UserWebApp,
                        VulnerableApp,
                        UserVulnerableApp);
                    
					// The helper is chosen by column type: Int64 for FileSize, double for the REAL
					// column VoodooAiComposite, DateTime for TimeStamp, int or string for the
					// rest.
					Storage.SetDateTimeTypeCommandParameters(command, TimeStamp, item.TimeStamp);
                    Storage.SetStringTypeCommandParameters(command, User, item.User);
                    Storage.SetStringTypeCommandParameters(command, Action, item.Action);
                    Storage.SetIntTypeCommandParameters(command, FileType, item.FileType);
                    Storage.SetStringTypeCommandParameters(command, ProcessName, item.ProcessName);
                    Storage.SetStringTypeCommandParameters(command, ProcessPath, item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(command, ProcessHash, item.ProcessHash);
                    Storage.SetStringTypeCommandParameters(command, ProcessPublisher, item.ProcessPublisher);
                    Storage.SetStringTypeCommandParameters(command, CommandLine, item.CommandLine);
                    Storage.SetInt64TypeCommandParameters(command, FileSize, item.FileSize);
                    Storage.SetStringTypeCommandParameters(command, ParentProcessName, item.ParentProcessName);
                    Storage.SetStringTypeCommandParameters(command, ParentProcessPath, item.ParentProcessPath);
                    Storage.SetIntTypeCommandParameters(command, UserManuallyAllowed, item.UserManuallyAllowed);
                    Storage.SetIntTypeCommandParameters(command, UserFalsePositive, item.UserFalsePositive);
                    Storage.SetIntTypeCommandParameters(command, ScanResult, item.ScanResult);
                    Storage.SetDoubleTypeCommandParameters(command, VoodooAiComposite, item.VoodooAiComposite);
                    Storage.SetIntTypeCommandParameters(command, WhitelistCloudResult, item.WhitelistCloudResult);
                    Storage.SetIntTypeCommandParameters(command, SiriusLLMResult, item.SiriusLLMResult);
                    Storage.SetIntTypeCommandParameters(command, FirewallStatus, item.FirewallStatus);
                    Storage.SetStringTypeCommandParameters(command, ApplicationName, item.ApplicationName);
                    Storage.SetIntTypeCommandParameters(command, WebApp, item.WebApp);
                    Storage.SetIntTypeCommandParameters(command, UserWebApp, item.UserWebApp);
                    Storage.SetIntTypeCommandParameters(command, VulnerableApp, item.VulnerableApp);
                    Storage.SetIntTypeCommandParameters(command, UserVulnerableApp, item.UserVulnerableApp);

                    // A single-row INSERT ... VALUES affects one row, so any other count is
                    // reported as failure.
                    return command.ExecuteNonQuery() == 1;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns all logged rows. If SQLite fails, it returns a new DataTable with no columns, so
        /// callers must not assume that the named columns exist.
        /// </summary>
        internal DataTable GetQuarantineLogTable()
        {
            try
            {
                using (var dataTable = new DataTable())
                {
                    // Only TimeStamp is typed. The other columns added by name alone default to
                    // string, so Fill stores values such as FileType 2 as the text "2". Columns
                    // from SELECT * that are not predefined are appended after these twelve when
                    // Fill runs.
                    dataTable.Columns.Add(TimeStamp, typeof(DateTime));
                    dataTable.Columns.Add(User);
                    dataTable.Columns.Add(FileType);
                    dataTable.Columns.Add(ProcessName);
                    dataTable.Columns.Add(ProcessPath);
                    dataTable.Columns.Add(Action);
                    dataTable.Columns.Add(ProcessPublisher);	
                    dataTable.Columns.Add(ScanResult);
                    dataTable.Columns.Add(ApplicationName);
                    dataTable.Columns.Add(ProcessHash);
                    dataTable.Columns.Add(WebApp);
                    dataTable.Columns.Add(VulnerableApp);
                    
                    using (var connection = Storage.GetConnection(_filePath))
                    using (var command = new SQLiteCommand(connection))
                    {
                        // There is no ORDER BY, so rows come back in the order SQLite returns
                        // them, not sorted by TimeStamp.
                        command.CommandText = string.Format(
                            CultureInfo.InvariantCulture,
                            "SELECT * FROM {0}",
                            QuarantineLog);

                        using (var dataAdapter = new SQLiteDataAdapter(command))
                        {
                            dataAdapter.Fill(dataTable);
                        }
                    }

                    return dataTable;
                }
            }
            catch (SQLiteException)
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Deletes every row whose ProcessPath and ProcessHash both match the item, so repeated
        /// entries for the same file are removed together. A row with the same path but a different
        /// hash is kept. The number of deleted rows and any SQLite error are not reported.
        /// </summary>
        internal void RemoveItem(ProcessItem item)
        {
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText = string.Format(
                        CultureInfo.InvariantCulture,
                        "DELETE FROM {0} WHERE {1} = @{1} AND {2} = @{2}",
                        QuarantineLog,
                        ProcessPath,
                        ProcessHash);

                    Storage.SetStringTypeCommandParameters(command, ProcessPath, item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(command, ProcessHash, item.ProcessHash);

                    command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException)
            {
                
            }
        }

        /// <summary>
        /// Adds the VoodooAiComposite column to a table that lacks it, so that the INSERT in
        /// AddQuarantineLog, which names that column, can succeed. Call it before adding entries to
        /// a file that may lack the column. No other missing column is added here.
        /// </summary>
        internal void UpdateDatabaseFiles()
        {
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // GetSchema("Columns") lists columns across the connection's tables and the
                    // filter matches by name only. A VoodooAiComposite column in any table
                    // therefore counts as present. Select returns a DataRow array, and length zero
                    // means no match.
                    if (connection.GetSchema("Columns")
                        .Select("COLUMN_NAME = 'VoodooAiComposite'")
                        .GetLength(0) == 0)
                    {
                        // The text has no placeholders, so string.Format returns it unchanged.
                        // DOUBLE gets REAL affinity in SQLite, matching the type used in
                        // CreateTable.
                        command.CommandText = string.Format(
                            CultureInfo.InvariantCulture,
                            "ALTER TABLE QuarantineLog ADD COLUMN VoodooAiComposite DOUBLE");
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException)
            {
                
            }
        }
    }
}
