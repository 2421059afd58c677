/*
 * Stores command-line records in a SQLite file: each record holds a command line, an action, a
 * process path, a parent process path, an integer result, and three values derived by
 * CommandLineDeduper.Normalize (canonical text, bucket key and canonical hash). Every instance
 * method opens its own connection to the path given at construction and builds a parameterized
 * command from StorageSql text. Each catches only SQLiteException, turning it into false, an empty
 * collection or silence. ReplaceCommandLine, UpdateAction and RemoveItem select rows by canonical
 * hash when Normalize yields one and by the raw command line otherwise, together with action,
 * process path and parent path. UpdateCommandLine chains several write steps and can hand off to
 * UpdateAction, while BackfillCommandLineDerivedFields, UpdateDatabaseFiles and the static size
 * check maintain older or oversized files.
 */
namespace CalvaVo
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SQLite;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    internal partial class CommandLineStorage
    {
        /// <summary>
        /// Full table-creation text, built once by filling the StorageSql template with the table
        /// name and then the eight column names in this fixed order. The constructor hands it to
        /// Storage.SetFileSchema, so the placeholder order in the template must match this argument
        /// order. Invariant culture keeps the formatting independent of the machine locale.
        /// </summary>
        internal static readonly string CreateTable =
            string.Format(CultureInfo.InvariantCulture, StorageSql.CreateCommandLineTableSql,
                          StorageSql.CmdTable,
                          StorageSql.CmdCommandLine,
                          StorageSql.CmdAction,
                          StorageSql.CmdProcessPath,
                          StorageSql.CmdParentProcessPath,
                          StorageSql.CmdSiriusLLMResult,
                          StorageSql.CmdNormalizedCommandLine,
                          StorageSql.CmdBucketKey,
                          StorageSql.CmdCanonicalHash);

        private const string CommandLineTable = "CommandLine";
        private const string CommandLineColumn = "CommandLine";
        private const string ActionColumn = "Action";
        private const string ProcessPathColumn = "ProcessPath";
        private const string ParentProcessPathColumn = "ParentProcessPath";
        private const string SiriusLLMResultColumn = "SiriusLLMResult";
        private const string NormalizedCommandLineColumn = "NormalizedCommandLine";
        private const string BucketKeyColumn = "BucketKey";
        private const string CanonicalHashColumn = "CanonicalHash";

        /// <summary>
        /// Database file path. Every instance method opens a new connection to it through
        /// Storage.GetConnection and disposes that connection before returning, so no connection is
        /// held between calls.
        /// </summary>
        private readonly string _filePath;

        internal CommandLineStorage(string filePath)
        {
            // The path is stored first, then CreateTable is registered for it through
            // Storage.SetFileSchema, before any method can open a connection.
            this._filePath = filePath;
            Storage.SetFileSchema(filePath, CreateTable);
        }

        #region CommandLines
        /// <summary>
        /// Replaces an existing command line entry in the database with a new one.
        /// </summary>
        /// <param name="oldCmd">The existing command line item to be replaced.</param>
        /// <param name="newCmd">The new command line item to replace the old one.</param>
        /// <returns>True if the replacement is successful; otherwise, false.</returns>
        internal bool ReplaceCommandLine(CommandLineItem oldCmd, CommandLineItem newCmd)
        {
            bool result = false;

            try
            {
                // Null items report false rather than throwing. The new item's fields are
                // otherwise unchecked, and null ones are written as empty strings.
                if (oldCmd is null || newCmd is null)
                {
                    return result;
                }

                // The old command line and action must be non-blank, because they are part of the
                // key that picks the row to replace. A blank new command line is still accepted.
                if (string.IsNullOrWhiteSpace(oldCmd.CommandLine) || string.IsNullOrWhiteSpace(oldCmd.Action))
                {
                    return false;
                }

                string oldAction = oldCmd.Action ?? string.Empty;
                string oldParentProcessPath = oldCmd.ParentProcessPath ?? string.Empty;
                string oldProcessPath = oldCmd.ProcessPath ?? string.Empty;
                string oldCommandLine = oldCmd.CommandLine ?? string.Empty;

                string newAction = newCmd.Action ?? string.Empty;
                string newParentProcessPath = newCmd.ParentProcessPath ?? string.Empty;
                string newProcessPath = newCmd.ProcessPath ?? string.Empty;
                string newCommandLine = newCmd.CommandLine ?? string.Empty;

                // Both sides are normalized. The old hash serves as a selector, and the new
                // canonical text, bucket key and hash are written so the derived columns follow
                // the new command line.
                CommandLineDeduper.Normalized normalizeOldCommandLine = CommandLineDeduper.Normalize(oldCommandLine);
                CommandLineDeduper.Normalized normalizedNewCommandLine = CommandLineDeduper.Normalize(newCommandLine);

                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                {
                    dbCommand.Parameters.Clear();

                    // When Normalize yields a hash, a fixed OR clause on the hash column is
                    // spliced into the update and only @oldHash is bound. Otherwise only
                    // @oldCommandLine is bound. The spliced text is a literal, so no caller data
                    // enters the SQL string itself.
                    string hashPredicate = string.Empty;
                    if (!string.IsNullOrEmpty(normalizeOldCommandLine.CanonicalHash))
                    {
                        hashPredicate = " OR normalized_command_line_sha256 = @oldHash ";
                        Storage.SetStringTypeCommandParameters(dbCommand, "@oldHash", normalizeOldCommandLine.CanonicalHash);
                    }
                    else
                    {
                        Storage.SetStringTypeCommandParameters(dbCommand, "@oldCommandLine", oldCommandLine);
                    }

                    dbCommand.CommandText = StorageSql.UpdateCommandLineWithHashPredicate(hashPredicate);

                    Storage.SetStringTypeCommandParameters(dbCommand, "@oldAction", oldAction);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@oldProcessPath", oldProcessPath);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@oldParentProcessPath", oldParentProcessPath);
                    Storage.SetIntTypeCommandParameters(dbCommand, "@newSiriusLLMResult", newCmd.SiriusLLMResult);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newNormalizedCommandLine", normalizedNewCommandLine.Canonical ?? string.Empty);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newBucketKey", normalizedNewCommandLine.BucketKey ?? string.Empty);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newCanonicalHash", normalizedNewCommandLine.CanonicalHash ?? string.Empty);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newCommandLine", newCommandLine);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newAction", newAction);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newProcessPath", newProcessPath);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@newParentProcessPath", newParentProcessPath);

                    // Exactly one affected row counts as success. Zero rows (no match) and several
                    // rows (the old key matched more than one record) both return false, although
                    // in the latter case those rows have already been changed.
                    result = dbCommand.ExecuteNonQuery() == 1;
                }
            }
            catch (SQLiteException)
            {
                // Only SQLiteException is turned into false here; exceptions of any other type
                // reach the caller.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Updates an existing command line item in the database without changing its action.
        /// </summary>
        /// <param name="item">The command line item to update.</param>
        /// <returns>True if the update is successful; otherwise, false.</returns>
        internal bool UpdateCommandLine(CommandLineItem item)
        {
            // Upsert in up to four steps on one connection, stopping at the first step that
            // settles the outcome: a hash-keyed update, an exact-key update, a probe for the
            // action currently stored under the same command and paths, and finally an
            // insert-or-update. A step that changes exactly one row returns true; one that changes
            // several returns false.
            bool result = false;
            try
            {
                // A blank command line gives no usable key, so nothing is written. A null Action
                // is treated as an empty string below.
                if (item is null || string.IsNullOrWhiteSpace(item.CommandLine))
                {
                    return false;
                }

                {
                    string cmd = item.CommandLine;
                    string action = item.Action ?? string.Empty;
                    // Normalize runs once, and its three derived values feed every step. An empty
                    // hash steers each step to its raw-command variant.
                    CommandLineDeduper.Normalized ncmd = CommandLineDeduper.Normalize(cmd);
                    string cmdNorm = ncmd.Canonical ?? string.Empty;
                    string cmdBucketKey = ncmd.BucketKey ?? string.Empty;
                    string cmdHash = ncmd.CanonicalHash ?? string.Empty;

                    using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                    {
                        // The hash-keyed update runs only when a hash exists. Zero affected rows
                        // falls through to the exact-key update instead of returning.
                        if (!string.IsNullOrEmpty(cmdHash))
                        {
                            using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                            {
                                dbCommand.CommandText = StorageSql.UpdateCommandLineBySelector;
                                Storage.SetStringTypeCommandParameters(dbCommand, "@selectorCmd", cmd);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@selectorProc", item.ProcessPath ?? string.Empty);
                                Storage.SetIntTypeCommandParameters(dbCommand, "@newResult", item.SiriusLLMResult);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@newNorm", cmdNorm);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@newBucket", cmdBucketKey);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@newHash", cmdHash);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@selectorHash", cmdHash);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@selectorAction", action);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@newProc", item.ProcessPath ?? string.Empty);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@selectorParent", item.ParentProcessPath ?? string.Empty);
                                int rows = dbCommand.ExecuteNonQuery();
                                if (rows == 1)
                                {
                                    return true;
                                }
                                // More than one row matched the selector. Those rows stay updated,
                                // and false tells the caller the key was not unique.
                                if (rows > 1)
                                {
                                    return false;
                                }
                            }
                        }

                        // The exact-key update binds the raw command line, action, process path
                        // and parent path as selectors and rewrites the process path, derived
                        // fields and result. It also runs after the hash update when that one
                        // changed no row.
                        using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                        {
                            dbCommand.CommandText = StorageSql.UpdateCommandLineByExactSelector;
                            Storage.SetStringTypeCommandParameters(dbCommand, "@newProc", item.ProcessPath ?? string.Empty);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@newNorm", cmdNorm);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@newBucket", cmdBucketKey);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@newHash", cmdHash);
                            Storage.SetIntTypeCommandParameters(dbCommand, "@newResult", item.SiriusLLMResult);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@selectorCmd", cmd);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@selectorAction", action);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@selectorProc", item.ProcessPath ?? string.Empty);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@selectorParent", item.ParentProcessPath ?? string.Empty);
                            int rows = dbCommand.ExecuteNonQuery();
                            if (rows == 1)
                            {
                                return true;
                            }
                            if (rows > 1)
                            {
                                return false;
                            }
                        }
                        // Still null after the probe means no stored row was found for this
                        // command and these paths. The probe binds no action, so it can find a row
                        // whose action differs from item.Action.
                        string dbAction = null;

                        // The probe key mirrors the earlier steps: the canonical hash when
                        // available, the raw command line otherwise.
                        if (!string.IsNullOrEmpty(cmdHash))
                        {
                            using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                            {
                                dbCommand.CommandText = StorageSql.SelectActionByLookupKey;
                                Storage.SetStringTypeCommandParameters(dbCommand, "@hashProbe", cmdHash);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@procProbe", item.ProcessPath ?? string.Empty);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@parentProbe", item.ParentProcessPath ?? string.Empty);
                                object scalar = dbCommand.ExecuteScalar();
                                if (scalar != null && scalar != DBNull.Value)
                                {
                                    dbAction = Convert.ToString(scalar);
                                }
                            }
                        }
                        else
                        {
                            using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                            {
                                dbCommand.CommandText = StorageSql.SelectActionByRawCandidate;
                                Storage.SetStringTypeCommandParameters(dbCommand, "@cmdProbe", cmd);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@procProbe", item.ProcessPath ?? string.Empty);
                                Storage.SetStringTypeCommandParameters(dbCommand, "@parentProbe", item.ParentProcessPath ?? string.Empty);
                                object scalar = dbCommand.ExecuteScalar();
                                if (scalar != null && scalar != DBNull.Value)
                                {
                                    dbAction = Convert.ToString(scalar);
                                }
                            }
                        }

                        // The comparison is ordinal and case-sensitive, so a stored action
                        // differing only in case also goes to UpdateAction. Example: item.Action
                        // "Allow" with a stored "Block" calls UpdateAction with an item whose
                        // Action is "Block" and the new action "Allow"; that call matches rows on
                        // "Block" and writes "Allow".
                        if (dbAction != null && !string.Equals(dbAction, action, StringComparison.Ordinal))
                        {
                            // The selector item carries empty derived fields because UpdateAction
                            // reads only the command line, action and paths and computes the hash
                            // itself. UpdateAction opens its own connection while this one is
                            // still open.
                            return UpdateAction(
                                new CommandLineItem(
                                    cmd,
                                    dbAction,
                                    item.ProcessPath ?? string.Empty,
                                    item.ParentProcessPath ?? string.Empty,
                                    item.SiriusLLMResult,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty),
                                action);
                        }

                        // Reached when no update changed a row and no differing action is stored.
                        // The insert-or-update statement reports success only when exactly one row
                        // is affected.
                        using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                        {
                            dbCommand.CommandText = StorageSql.InsertCommandLineOrUpdate;
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertCmd", cmd);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertAction", action);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertProc", item.ProcessPath ?? string.Empty);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertParent", item.ParentProcessPath ?? string.Empty);
                            Storage.SetIntTypeCommandParameters(dbCommand, "@insertResult", item.SiriusLLMResult);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertNorm", cmdNorm);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertBucket", cmdBucketKey);
                            Storage.SetStringTypeCommandParameters(dbCommand, "@insertHash", cmdHash);
                            result = dbCommand.ExecuteNonQuery() == 1;
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Updates an existing command line entry in the database and creates a new entry if it does not exist.
        /// </summary>
        /// <param name="item">The command line item to update.</param>
        /// <param name="newAction">The new action to associate with the command line.</param>
        /// <returns>True if the update is successful; otherwise, false.</returns>
        internal bool UpdateAction(CommandLineItem item, string newAction)
        {
            // Changes the action of the rows that match the item's current action, process path
            // and parent path, plus its canonical hash or, without a hash, its raw command line.
            // Unlike the other writers, any positive row count is success, so one call may relabel
            // several duplicate rows.
            bool result = false;

            try
            {
                if (item is null || string.IsNullOrWhiteSpace(item.CommandLine))
                {
                    return false;
                }

                string cmd = item.CommandLine ?? string.Empty;
                string action = item.Action ?? string.Empty;
                string proc = item.ProcessPath ?? string.Empty;
                string parent = item.ParentProcessPath ?? string.Empty;
                // A null newAction is stored as an empty string rather than rejected.
                newAction = newAction ?? string.Empty;
                // Only the hash from Normalize is used, and only as a selector. No derived column
                // value is bound for writing.
                string cmdHash = CommandLineDeduper.Normalize(cmd).CanonicalHash ?? string.Empty;

                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                {
                    dbCommand.Parameters.Clear();

                    // Prefer the hash-based selector; otherwise fall back to raw equality.
                    if (!string.IsNullOrEmpty(cmdHash))
                    {
                        dbCommand.CommandText = StorageSql.UpdateActionSelectiveByHash;
                        Storage.SetStringTypeCommandParameters(dbCommand, "@cmdHash", cmdHash);
                    }
                    else
                    {
                        dbCommand.CommandText = StorageSql.UpdateActionSelective;
                        Storage.SetStringTypeCommandParameters(dbCommand, "@cmdPredicate", cmd);
                    }

                    Storage.SetStringTypeCommandParameters(dbCommand, "@newAction", newAction);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@predicateAction", action);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@predicateProcess", proc);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@predicateParent", parent);

                    // Zero rows gives false: no record carries the given action for that key and
                    // those paths.
                    result = dbCommand.ExecuteNonQuery() > 0;
                }
            }
            catch (SQLiteException)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Retrieves all command line entries from the database and returns as BindingList.
        /// </summary>
        /// <returns>A BindingList containing all command line items; otherwise an empty list.</returns>
        internal BindingList<CommandLineItem> GetAllCommandLines()
        {
            // Loads every row into CommandLineItem objects in reader order, with column ordinals
            // looked up once before the loop. A NULL text becomes an empty string and a NULL
            // result becomes 0, so the items carry no null fields.
            try
            {
                // BindingList raises list-change events for bound views. It is filled completely
                // before being returned.
                BindingList<CommandLineItem> items = new BindingList<CommandLineItem>();

                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                {
                    dbCommand.CommandText = StorageSql.SelectAllCommandLines;
                    using (SQLiteDataReader dbReader = dbCommand.ExecuteReader())
                    {
                        int ordCommandLine = dbReader.GetOrdinal(StorageSql.CmdCommandLine);
                        int ordAction = dbReader.GetOrdinal(StorageSql.CmdAction);
                        int ordProcessPath = dbReader.GetOrdinal(StorageSql.CmdProcessPath);
                        int ordParentProcessPath = dbReader.GetOrdinal(StorageSql.CmdParentProcessPath);
                        int ordSiriusLLMResult = dbReader.GetOrdinal(StorageSql.CmdSiriusLLMResult);
                        int ordNormalizedCommandLine = dbReader.GetOrdinal(StorageSql.CmdNormalizedCommandLine);
                        int ordBucketKey = dbReader.GetOrdinal(StorageSql.CmdBucketKey);
                        int ordCanonicalHash = dbReader.GetOrdinal(StorageSql.CmdCanonicalHash);

                        while (dbReader.Read())
                        {
                            string commandLine = dbReader.IsDBNull(ordCommandLine)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordCommandLine);

                            string action = dbReader.IsDBNull(ordAction)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordAction);

                            string processPath = dbReader.IsDBNull(ordProcessPath)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordProcessPath);

                            string parentProcessPath = dbReader.IsDBNull(ordParentProcessPath)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordParentProcessPath);

                            int siriusLLMResult = dbReader.IsDBNull(ordSiriusLLMResult)
                                                    ? 0
                                                    : dbReader.GetInt32(ordSiriusLLMResult);

                            string normalized = dbReader.IsDBNull(ordNormalizedCommandLine)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordNormalizedCommandLine);

                            string bucketKey = dbReader.IsDBNull(ordBucketKey)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordBucketKey);

                            string canonicalHash = dbReader.IsDBNull(ordCanonicalHash)
                                                    ? string.Empty
                                                    : dbReader.GetString(ordCanonicalHash);

                            CommandLineItem commandLineItem = new CommandLineItem(
                                commandLine,
                                action,
                                processPath,
                                parentProcessPath,
                                siriusLLMResult,
                                normalized,
                                bucketKey,
                                canonicalHash);

                            items.Add(commandLineItem);
                        }
                    }
                }

                return items;
            }
            catch (SQLiteException)
            {
                // On a database error, any rows read so far are dropped and an empty list is
                // returned, so callers cannot tell a failure from an empty table.
                return new BindingList<CommandLineItem>();
            }
        }

        /// <summary>
        /// Retrieves all command line entries from the database where the action is "Allow".
        /// </summary>
        /// <returns>A list of command lines; otherwise an empty list.</returns>
        internal List<string> GetAllowCommandLinesOnly()
        {
            // Returns only the command-line strings from StorageSql.SelectAllowCommandLines. NULL
            // and whitespace-only values are skipped, so the list can be shorter than the number
            // of rows read.
            try
            {
                // A capacity of 4096 is preallocated to limit regrowth when many rows come back;
                // the list still grows past it as needed.
                List<string> items = new List<string>(4096);

                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                {
                    dbCommand.CommandText = StorageSql.SelectAllowCommandLines;
                    using (SQLiteDataReader dbReader = dbCommand.ExecuteReader())
                    {
                        int ordCommand = dbReader.GetOrdinal(StorageSql.CmdCommandLine);
                        while (dbReader.Read())
                        {
                            if (!dbReader.IsDBNull(ordCommand))
                            {
                                var cmd = dbReader.GetString(ordCommand);
                                if (!string.IsNullOrWhiteSpace(cmd))
                                {
                                    items.Add(cmd);
                                }
                            }
                        }
                    }
                }

                return items;
            }
            catch (SQLiteException)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Retrieves all command line entries from the database and returns as a DataTable.
        /// </summary>
        /// <returns>A DataTable containing all command line items; otherwise an empty DataTable.</returns>
        internal DataTable GetAllCommandLinesTable()
        {
            // Builds a five-column DataTable for display from the projection query, which is
            // formatted with the table name. The columns are added by name only, which makes them
            // string columns, so the integer result is stored as its text.
            try
            {
                using (DataTable dataTable = new DataTable())
                {
                    dataTable.Columns.Add(StorageSql.PaneCommandLineColumn);
                    dataTable.Columns.Add(StorageSql.PaneActionColumn);
                    dataTable.Columns.Add(StorageSql.PaneProcessPathColumn);
                    dataTable.Columns.Add(StorageSql.PaneParentProcessPathColumn);
                    dataTable.Columns.Add(StorageSql.PaneSiriusLLMResultColumn);

                    using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                    using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                    {
                        dbCommand.CommandText = string.Format(
                            CultureInfo.InvariantCulture,
                            StorageSql.SelectCommandLinesProjection,
                            StorageSql.CmdTable);

                        using (SQLiteDataReader dbReader = dbCommand.ExecuteReader())
                        {
                            while (dbReader.Read())
                            {
                                var row = dataTable.NewRow();
                                // Command line and process path are read directly. The three
                                // columns that follow each get a fallback value when NULL.
                                row[StorageSql.PaneCommandLineColumn] = dbReader.GetString(dbReader.GetOrdinal(StorageSql.PaneCommandLineColumn));
                                row[StorageSql.PaneProcessPathColumn] = dbReader.GetString(dbReader.GetOrdinal(StorageSql.PaneProcessPathColumn));

                                if (!dbReader.IsDBNull(dbReader.GetOrdinal(StorageSql.PaneActionColumn)))
                                {
                                    row[StorageSql.PaneActionColumn] = dbReader.GetString(dbReader.GetOrdinal(StorageSql.PaneActionColumn));
                                }
                                else
                                {
                                    row[StorageSql.PaneActionColumn] = string.Empty;
                                }

                                if (!dbReader.IsDBNull(dbReader.GetOrdinal(StorageSql.PaneParentProcessPathColumn)))
                                {
                                    row[StorageSql.PaneParentProcessPathColumn] = dbReader.GetString(dbReader.GetOrdinal(StorageSql.PaneParentProcessPathColumn));
                                }
                                else
                                {
                                    row[StorageSql.PaneParentProcessPathColumn] = string.Empty;
                                }

                                // A NULL result becomes 0, the same default GetAllCommandLines
                                // uses.
                                if (!dbReader.IsDBNull(dbReader.GetOrdinal(StorageSql.PaneSiriusLLMResultColumn)))
                                {
                                    row[StorageSql.PaneSiriusLLMResultColumn] = dbReader.GetInt32(dbReader.GetOrdinal(StorageSql.PaneSiriusLLMResultColumn));
                                }
                                else
                                {
                                    row[StorageSql.PaneSiriusLLMResultColumn] = 0;
                                }

                                dataTable.Rows.Add(row);
                            }
                        }
                    }

                    return dataTable;
                }
            }
            catch (SQLiteException)
            {
                // A database error yields a new DataTable without the five columns, unlike the
                // success path.
                return new DataTable();
            }
        }

        /// <summary>
        /// Removes a specified item from the command line storage based on its command line string.
        /// </summary>
        /// <param name="item">The command line item to delete.</param>
        internal void RemoveItem(CommandLineItem item)
        {
            // Deletes rows that match the item's canonical hash, or its raw command line when no
            // hash is available, together with its action, process path and parent path. Nothing
            // is returned: a blank item, a missing row and a database error all end silently.
            try
            {
                if (item == null || string.IsNullOrWhiteSpace(item.CommandLine))
                {
                    return;
                }

                var n = CommandLineDeduper.Normalize(item.CommandLine);
                string action = item.Action ?? string.Empty;
                string proc = item.ProcessPath ?? string.Empty;
                string parent = item.ParentProcessPath ?? string.Empty;

                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                {
                    dbCommand.Parameters.Clear();
                    // The canonical hash doubles as the selector value. A null or empty hash
                    // switches to the raw command-line delete below.
                    string hashPredicate = n.CanonicalHash;

                    if (!string.IsNullOrEmpty(hashPredicate))
                    {
                        dbCommand.CommandText = StorageSql.DeleteCommandLineByExactHashKey;
                        Storage.SetStringTypeCommandParameters(dbCommand, "@hashPredicate", hashPredicate);
                    }
                    else
                    {
                        // Hash unavailable → degrade to raw exact key.
                        dbCommand.CommandText = StorageSql.DeleteCommandLineByRawExactKey;
                        Storage.SetStringTypeCommandParameters(dbCommand, "@rawCommandLine", item.CommandLine ?? string.Empty);
                    }

                    Storage.SetStringTypeCommandParameters(dbCommand, "@ancestorAction", action);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@ancestorProc", proc);
                    Storage.SetStringTypeCommandParameters(dbCommand, "@ancestorParent", parent);

                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (SQLiteException)
            {
            }
        }

        /// <summary>
        /// Static size guard that works on a path rather than an instance. It keeps the file while
        /// its row count is at most maxRows and otherwise deletes it and recreates the schema.
        /// Example with maxRows 5000: 5000 rows returns true and leaves the file untouched, while
        /// 5001 rows deletes it. Any exception, not only a SQLite one, returns false.
        /// </summary>
        internal static bool ResetCommandLineDatabaseIfTooLarge(string filePath, int maxRows)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    return false;
                }

                // A missing file counts as within the limit, since there is nothing to shrink.
                if (!File.Exists(filePath))
                {
                    return true;
                }

                int rowCount = 0;
                using (SQLiteConnection dbConnection = Storage.GetConnection(filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(StorageSql.CountCommandLines, dbConnection))
                {
                    object scalarResult = dbCommand.ExecuteScalar();
                    // A NULL count leaves rowCount at 0, which passes the limit unless maxRows is
                    // negative.
                    if (scalarResult != null && scalarResult != DBNull.Value)
                    {
                        rowCount = Convert.ToInt32(scalarResult);
                    }
                }

                if (rowCount <= maxRows)
                {
                    return true;
                }

                // Collecting twice around WaitForPendingFinalizers lets SQLite objects that are no
                // longer referenced be finalized before File.Delete removes the file.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                File.Delete(filePath);

                // After the deletion, the result is whatever
                // Storage.InitializeCommandLineFileSchema reports for recreating the schema.
                return Storage.InitializeCommandLineFileSchema(filePath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Backfill normalized/bucket/hash for legacy rows.
        internal int BackfillCommandLineDerivedFields(int batchSize = 200)
        {
            // Works in passes on one connection. Each pass reads the rows returned by the batch
            // query, recomputes Normalize for each row, and writes canonical text, bucket key and
            // hash inside one transaction per pass. The count sums affected rows across passes and
            // is returned even after a database error ends the loop, so committed passes are
            // included.
            int updated = 0;

            try
            {
                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                {
                    // The loop ends only when a pass collects no rows, so it relies on the query
                    // no longer returning rows once their derived fields are written. A pass whose
                    // rows all have blank command lines also ends it.
                    while (true)
                    {
                        var rows = new List<(string cmd, string action, string proc, string parent)>();

                        using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                        {
                            // The batch size is spliced into the SQL text as an invariant-culture
                            // integer between the two StorageSql fragments, not bound as a
                            // parameter.
                            dbCommand.CommandText =
                                StorageSql.BackfillCommandLineDerived + batchSize.ToString(CultureInfo.InvariantCulture) + StorageSql.EndCtlDelim;

                            using (SQLiteDataReader dbReader = dbCommand.ExecuteReader())
                            {
                                int ordCommand = dbReader.GetOrdinal(StorageSql.CmdCommandLine);
                                int ordAction = dbReader.GetOrdinal(StorageSql.CmdAction);
                                int ordProc = dbReader.GetOrdinal(StorageSql.CmdProcessPath);
                                int ordParent = dbReader.GetOrdinal(StorageSql.CmdParentProcessPath);

                                while (dbReader.Read())
                                {
                                    string cmd = dbReader.IsDBNull(ordCommand) ? string.Empty : dbReader.GetString(ordCommand);
                                    if (string.IsNullOrWhiteSpace(cmd))
                                    {
                                        continue;
                                    }

                                    string action = dbReader.IsDBNull(ordAction) ? string.Empty : dbReader.GetString(ordAction);
                                    string proc = dbReader.IsDBNull(ordProc) ? string.Empty : dbReader.GetString(ordProc);
                                    string parent = dbReader.IsDBNull(ordParent) ? string.Empty : dbReader.GetString(ordParent);

                                    rows.Add((cmd, action, proc, parent));
                                }
                            }
                        }

                        if (rows.Count == 0)
                        {
                            break;
                        }

                        // Apply updates outside a reader.
                        using (SQLiteTransaction tx = dbConnection.BeginTransaction())
                        {
                            // Each update is enlisted in the pass transaction. Rows are identified
                            // by raw command line, action, process path and parent path, so every
                            // record sharing that identity is updated and counted.
                            foreach (var item in rows)
                            {
                                var n = CommandLineDeduper.Normalize(item.cmd);

                                using (SQLiteCommand upd = new SQLiteCommand(dbConnection))
                                {
                                    upd.Transaction = tx;
                                    upd.CommandText = StorageSql.UpdateDerivedFieldsByIdentity;
                                    Storage.SetStringTypeCommandParameters(upd, "@newNorm", n.Canonical ?? string.Empty);
                                    Storage.SetStringTypeCommandParameters(upd, "@newBucket", n.BucketKey ?? string.Empty);
                                    Storage.SetStringTypeCommandParameters(upd, "@newHash", n.CanonicalHash ?? string.Empty);
                                    Storage.SetStringTypeCommandParameters(upd, "@wCmd", item.cmd);
                                    Storage.SetStringTypeCommandParameters(upd, "@wAction", item.action ?? string.Empty);
                                    Storage.SetStringTypeCommandParameters(upd, "@wProc", item.proc ?? string.Empty);
                                    Storage.SetStringTypeCommandParameters(upd, "@wParent", item.parent ?? string.Empty);

                                    // Summing ExecuteNonQuery results means the total can exceed
                                    // the number of rows read when one identity matches several
                                    // records.
                                    updated += upd.ExecuteNonQuery();
                                }
                            }
                            // Commits once per pass, so earlier passes stay written if a later one
                            // fails. An exception inside a pass disposes the transaction without
                            // committing, discarding that pass.
                            tx.Commit();
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
            }

            // Example: if 450 rows need backfill, each update hits one record, and the query
            // returns up to 200 rows per pass, the passes write 200, 200 and 50, an empty pass
            // follows, and 450 is returned.
            return updated;
        }

        /// <summary>
        /// Brings an older file up to the current schema. It reads the Columns schema collection
        /// once, adds each of the three derived columns whose filter finds no match, creates the
        /// hash index under the same kind of test, and then always runs the two other index
        /// statements. Because those two run on every call, their SQL must succeed when the index
        /// already exists. A SQLite error stops the sequence silently and leaves earlier changes in
        /// place.
        /// </summary>
        internal void UpdateDatabaseFiles()
        {
            try
            {
                using (SQLiteConnection dbConnection = Storage.GetConnection(_filePath))
                using (SQLiteCommand dbCommand = new SQLiteCommand(dbConnection))
                {
                    // The schema snapshot is taken before any ALTER runs, so every later check
                    // sees the table as it was on entry.
                    DataTable schemaColumns = dbConnection.GetSchema(StorageSql.ColumnsCollection);
                    if (schemaColumns.Select(StorageSql.ColNormalized).Length == 0)
                    {
                        dbCommand.CommandText = StorageSql.AlterAddNormalized;
                        dbCommand.ExecuteNonQuery();
                    }

                    if (schemaColumns.Select(StorageSql.ColBucketKey).Length == 0)
                    {
                        dbCommand.CommandText = StorageSql.AlterAddBucketKey;
                        dbCommand.ExecuteNonQuery();
                    }

                    if (schemaColumns.Select(StorageSql.ColCanonicalHash).Length == 0)
                    {
                        dbCommand.CommandText = StorageSql.AlterAddCanonicalHash;
                        dbCommand.ExecuteNonQuery();
                    }

                    if (schemaColumns.Select(StorageSql.ColHashIndex).Length == 0)
                    {
                        dbCommand.CommandText = StorageSql.CreateHashIndex;
                        dbCommand.ExecuteNonQuery();
                    }

                    dbCommand.CommandText = StorageSql.CreateHashBucketIndex;
                    dbCommand.ExecuteNonQuery();

                    dbCommand.CommandText = StorageSql.CreateCommandLineIndex;
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (SQLiteException)
            {
            }
        }

        #endregion
    }
}
