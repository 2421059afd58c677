/*
 * Keeps a SQLite file of allowed process records and answers lookups against it. The constructor
 * registers the CreateTable schema for the file. Each method then opens its own connection through
 * Storage.GetConnection, fills a SQL template with the table and column names from the constants,
 * binds values, and runs one command. AddProcess calls DoesProcessExists first, so a matching
 * record is not inserted a second time. Every method except the constructor catches
 * SQLiteException and turns it into a neutral result (false, 0, an empty array or nothing), so
 * callers cannot tell a failed query from an absent row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace CalvaVo
{
    internal partial class WhitelistStorage
    {
        /// <summary>
        /// Table and column names. Each column constant is substituted into the SQL templates by
        /// string.Format and is also passed as the name argument to the Storage parameter helpers,
        /// so renaming one affects both the SQL text and the parameter binding.
        /// </summary>
        private const string Table = "Whitelist";
        private const string TableProcessColumnTimeStamp = "TimeStamp";
        private const string TableProcessColumnUser = "User";
        private const string TableProcessColumnAction = "Action";
        private const string TableProcessColumnFileType = "FileType";
        private const string TableProcessColumnProcessName = "ProcessName";
        private const string TableProcessColumnProcessPath = "ProcessPath";
        private const string TableProcessColumnProcessHash = "ProcessHash";
        private const string TableProcessColumnProcessPublisher = "ProcessPublisher";
        private const string TableProcessColumnCommandLine = "CommandLine";
        private const string TableProcessColumnFileSize = "FileSize";
        private const string TableProcessColumnParentProcessName = "ParentProcessName";
        private const string TableProcessColumnParentProcessPath = "ParentProcessPath";
        private const string TableProcessColumnUserManuallyAllowed = "UserManuallyAllowed";
        private const string TableProcessColumnUserFalsePositive = "UserFalsePositive";
        private const string TableProcessColumnScanResult = "ScanResult";
        private const string TableProcessColumnVoodooAiComposite = "VoodooAiComposite";
        private const string TableProcessColumnWhitelistCloudResult = "WhitelistCloudResult";
        private const string TableProcessColumnSiriusLLMResult = "SiriusLLMResult";
        private const string TableProcessColumnFirewallStatus = "FirewallStatus";
        private const string TableProcessColumnApplicationName = "ApplicationName";
        private const string TableProcessColumnWebApp = "WebApp";
        private const string TableProcessColumnUserWebApp = "UserWebApp";
        private const string TableProcessColumnVulnerableApp = "VulnerableApp";
        private const string TableProcessColumnUserVulnerableApp = "UserVulnerableApp";

        /// <summary>
        /// Registers the combined CreateTable text against the file path. No connection is held
        /// here; every later call opens a fresh connection to the same path.
        /// </summary>
        internal WhitelistStorage(string filePath)
        {
            this.FilePath = filePath;
            Storage.SetFileSchema(filePath, CreateTable);
        }

        /// <summary>
        /// Rows are narrowed in SQL by process path, hash and parent path. The final match on the
        /// command line happens in C#: each stored command line is converted to WinCmd and its
        /// Process part is compared as a string. Reading stops at the first match.
        /// </summary>
        internal bool DoesProcessExists(ProcessItem item)
        {
            string commandLine;
            bool found = false;

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        // The format arguments fill the template placeholders by position: {0} is
                        // the table, and the path, hash, parent path and command-line columns
                        // follow in that order. The template's indices must keep that order.
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.SelectProcessCommandLines,
                            Table, TableProcessColumnProcessPath, TableProcessColumnProcessHash,
                            TableProcessColumnParentProcessPath, TableProcessColumnCommandLine);

                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessHash, item.ProcessHash);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnParentProcessPath, item.ParentProcessPath);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A NULL command line becomes an empty string, so the check below
                                // skips that row instead of converting it to WinCmd.
                                commandLine = reader.IsDBNull(reader.GetOrdinal(TableProcessColumnCommandLine)) ? string.Empty : reader.GetString(reader.GetOrdinal(TableProcessColumnCommandLine));

                                // Only the Process part of the two command lines is compared. Two
                                // records whose Process parts render the same string count as the
                                // same process, even if the rest of the command line differs.
                                if (!string.IsNullOrEmpty(commandLine) && ((WinCmd)commandLine).Process.ToString() == item.CommandLine.Process.ToString())
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
                // A query failure reports "not found". AddProcess then goes on to attempt an
                // insert.
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Tests whether any row carries the given publisher value in the publisher column, using
        /// the SignerExistsQuery template.
        /// </summary>
        internal bool DoesSignerExist(string signer)
        {
            bool found = false;
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.SignerExistsQuery, Table, TableProcessColumnProcessPublisher);

                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPublisher, signer);

                        // Convert.ToBoolean maps a null scalar to false and any non-zero numeric
                        // result to true. For example, 0 gives false and 1 gives true.
                        found = Convert.ToBoolean(command.ExecuteScalar());
                    }
                }
            }
            catch (SQLiteException)
            {
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Returns a three-way code rather than a bool. It is 0 when the path is null or empty,
        /// when the query yields no value or NULL, or when it fails. It is 2 when the scalar equals
        /// 1, and 1 for any other non-null scalar.
        /// </summary>
        internal int IsParentProcessInCurrentWhiteList(string processPath, long fileSize)
        {
            object result;
            int exists;

            // Returning early avoids opening a connection when there is nothing to look up.
            if (string.IsNullOrEmpty(processPath))
            {
                return 0;
            }

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.IsProcessInCurrentWhiteListQuery, TableProcessColumnParentProcessPath, Table, TableProcessColumnFileSize);

                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPath, processPath);
                        Storage.SetInt64TypeCommandParameters(command, TableProcessColumnParentProcessPath, fileSize);

                        result = command.ExecuteScalar();

                        if (result == null || result == DBNull.Value)
                        {
                            exists = 0;
                        }
                        else
                        {
                            // Worked example: a scalar of 1 yields 2, while a scalar of 0 or 5
                            // yields 1. Callers rely on 0, 1 and 2 being distinct.
                            exists = Convert.ToInt32(result) == 1 ? 2 : 1;
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
                exists = 0;
            }

            return exists;
        }

        /// <summary>
        /// Looks up rows by process path and the item's UserManuallyAllowed value. The Action
        /// column name is substituted into the template but gets no bound value here.
        /// </summary>
        internal bool IsWDACAllowedProcess(ProcessItem item)
        {
            bool found;

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.SelectWDACAllowedProcess,
                            Table, TableProcessColumnAction, TableProcessColumnProcessPath, TableProcessColumnUserManuallyAllowed);

                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPath, item.ProcessPath);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnUserManuallyAllowed, item.UserManuallyAllowed);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // The result is true when the reader has at least one row. The row's
                            // contents are never read.
                            found = reader.Read();
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Returns true both when a matching record already exists and when the insert writes
        /// exactly one row. It returns false when the insert affects a different number of rows or
        /// throws SQLiteException.
        /// </summary>
        internal bool AddProcess(ProcessItem item)
        {
            bool added;

            try
            {
                // Calling DoesProcessExists before inserting avoids duplicate rows. It uses its
                // own connection, so the check and the insert are not atomic.
                if (this.DoesProcessExists(item))
                {
                    return true;
                }

                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        // The column template and the values template are joined with a newline
                        // and formatted together. {0} is the table, and the 24 column names follow
                        // in the same order as the constants. The placeholder indices in both
                        // templates must match this argument order.
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.InsertProcessColumns + Environment.NewLine + WhitelistStorage.InsertProcessValues,
                            Table, TableProcessColumnTimeStamp, TableProcessColumnUser, TableProcessColumnAction, TableProcessColumnFileType, TableProcessColumnProcessName, TableProcessColumnProcessPath, TableProcessColumnProcessHash,
                            TableProcessColumnProcessPublisher, TableProcessColumnCommandLine, TableProcessColumnFileSize, TableProcessColumnParentProcessName, TableProcessColumnParentProcessPath,
                            TableProcessColumnUserManuallyAllowed, TableProcessColumnUserFalsePositive, TableProcessColumnScanResult, TableProcessColumnVoodooAiComposite, TableProcessColumnWhitelistCloudResult, TableProcessColumnSiriusLLMResult,
                            TableProcessColumnFirewallStatus, TableProcessColumnApplicationName, TableProcessColumnWebApp, TableProcessColumnUserWebApp, TableProcessColumnVulnerableApp, TableProcessColumnUserVulnerableApp);

                        // The timestamp is local time from DateTime.Now. GetProcessPathsSince
                        // compares against this column, so its argument should be local time too.
                        Storage.SetDateTimeTypeCommandParameters(command, TableProcessColumnTimeStamp, DateTime.Now);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnUser, item.User);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnAction, item.Action);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnFileType, item.FileType);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessName, item.ProcessName);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessHash, item.ProcessHash);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPublisher, item.ProcessPublisher);
                        // The WinCmd command line is stored through its string conversion.
                        // DoesProcessExists converts it back to WinCmd when it reads it.
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnCommandLine, (string)item.CommandLine);
                        Storage.SetInt64TypeCommandParameters(command, TableProcessColumnFileSize, item.FileSize);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnParentProcessName, item.ParentProcessName);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnParentProcessPath, item.ParentProcessPath);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnUserManuallyAllowed, item.UserManuallyAllowed);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnUserFalsePositive, item.UserFalsePositive);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnScanResult, item.ScanResult);
                        Storage.SetDoubleTypeCommandParameters(command, TableProcessColumnVoodooAiComposite, item.VoodooAiComposite);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnWhitelistCloudResult, item.WhitelistCloudResult);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnSiriusLLMResult, item.SiriusLLMResult);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnFirewallStatus, item.FirewallStatus);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnApplicationName, item.ApplicationName);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnWebApp, item.WebApp);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnUserWebApp, item.UserWebApp);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnVulnerableApp, item.VulnerableApp);
                        Storage.SetIntTypeCommandParameters(command, TableProcessColumnUserVulnerableApp, item.UserVulnerableApp);

                        // Exactly one affected row counts as success.
                        added = command.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException)
            {
                added = false;
            }

            return added;
        }

        /// <summary>
        /// Deletes rows matched on process path, hash and parent path through the
        /// DeleteProcessByParent template. It returns nothing, and a SQLiteException is swallowed,
        /// so the caller cannot learn whether anything was removed.
        /// </summary>
        internal void RemoveProcessByParent(ProcessItem item)
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.DeleteProcessByParent,
                            TableProcessColumnProcessPath, Table, TableProcessColumnProcessHash, TableProcessColumnParentProcessPath);

                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnProcessHash, item.ProcessHash);
                        Storage.SetStringTypeCommandParameters(command, TableProcessColumnParentProcessPath, item.ParentProcessPath);

                        // The affected row count is discarded.
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException)
            {
            }
        }

        /// <summary>
        /// Collects the process paths that the SelectProcessPathsSince template returns for the
        /// given timestamp, in the order the reader yields them.
        /// </summary>
        internal string[] GetProcessPathsSince(DateTime since)
        {
            List<string> paths = new List<string>();

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.SelectProcessPathsSince,
                            TableProcessColumnProcessPath, Table, TableProcessColumnTimeStamp);

                        Storage.SetDateTimeTypeCommandParameters(command, TableProcessColumnTimeStamp, since);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Reads the first selected column by ordinal, which the template's
                                // first placeholder sets to the process path column.
                                paths.Add(reader.GetString(0));
                            }
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
                // On failure, any partly collected paths are dropped, so the caller gets an empty
                // array rather than a partial list.
                paths.Clear();
            }

            return paths.ToArray();
        }

        /// <summary>
        /// Adds the VoodooAiComposite column to an existing file when it is missing, so that
        /// inserts naming that column succeed. Running it again does nothing once the column
        /// exists.
        /// </summary>
        internal void UpdateDatabaseFiles()
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(this.FilePath))
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        // The connection's Columns schema is filtered with a DataTable.Select
                        // expression on COLUMN_NAME. Any match means the column is already
                        // present, and the method returns before altering anything.
                        if (conn.GetSchema("Columns").Select("COLUMN_NAME = '" + TableProcessColumnVoodooAiComposite + "'").Length != 0)
                        {
                            return;
                        }

                        // string.Format is called with no arguments, so the template is used as
                        // written.
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.AddVoodooAiCompositeColumn);
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException)
            {
            }
        }

        /// <summary>
        /// Built once when the type initializes. The three templates are joined with newlines and
        /// formatted together, with {0} as the table and the column names in constant order. The
        /// constructor hands this text to Storage.SetFileSchema.
        /// </summary>
        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture, WhitelistStorage.CreateTableProcesses + Environment.NewLine + WhitelistStorage.IsProcessInCurrentWhiteListQuery + Environment.NewLine + WhitelistStorage.CreatePublisherIndex,
                Table, TableProcessColumnTimeStamp, TableProcessColumnUser, TableProcessColumnAction, TableProcessColumnFileType, TableProcessColumnProcessName, TableProcessColumnProcessPath, TableProcessColumnProcessHash, TableProcessColumnProcessPublisher, TableProcessColumnCommandLine, TableProcessColumnFileSize, TableProcessColumnParentProcessName, TableProcessColumnParentProcessPath,
                TableProcessColumnUserManuallyAllowed, TableProcessColumnUserFalsePositive, TableProcessColumnScanResult, TableProcessColumnVoodooAiComposite, TableProcessColumnWhitelistCloudResult, TableProcessColumnSiriusLLMResult, TableProcessColumnFirewallStatus, TableProcessColumnApplicationName, TableProcessColumnWebApp, TableProcessColumnUserWebApp, TableProcessColumnVulnerableApp, TableProcessColumnUserVulnerableApp);

        /// <summary>
        /// Path of the SQLite file. It is set only in the constructor and used by every method to
        /// open its connection.
        /// </summary>
        private readonly string FilePath;
    }
}
