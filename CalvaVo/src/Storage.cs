using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace CalvaVo
{
    // Opens the local SQLite store files; a store file that is new gets its tables created on first use.
    internal static class Storage
    {
        /// <summary>
        /// Keys are the paths as given, compared ignoring case. "C:\d\s.db" and "c:\D\S.db" share a
        /// schema, but a relative and a full path to one file do not.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> Schemas = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // Remembers the tables a store file must hold, created when the file is first opened.
        internal static void SetFileSchema(string fileName, string createTableSql)
        {
            Schemas[fileName] = createTableSql;
        }

        internal static SQLiteConnection GetConnection(string fileName)
        {
            // This must be decided before Open, because opening creates the file. Only a file that
            // did not exist gets its tables. An existing file that lacks them is left as it is.
            bool isNew = !File.Exists(fileName);
            if (isNew)
            {
                // GetFullPath gives a bare file name a folder to create. GetDirectoryName yields
                // null only for a root path.
                string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }

            // Enlist=False keeps the connection out of any ambient System.Transactions
            // transaction.
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + fileName + ";Enlist=False;");
            connection.Open();

            // A new file with no registered schema is created empty.
            if (isNew && Schemas.TryGetValue(fileName, out string createTableSql))
            {
                using (SQLiteCommand command = new SQLiteCommand(createTableSql, connection))
                {
                    // a lookup formatted into the table script runs harmlessly, its parameters unset
                    foreach (Match parameter in Regex.Matches(createTableSql, @"@\w+"))
                    {
                        SetParameter(command, parameter.Value, DbType.String, DBNull.Value);
                    }
                    command.ExecuteNonQuery();
                }
            }

            return connection;
        }

        /// <summary>
        /// Only SQLiteException becomes false. IO errors, such as an uncreatable folder, propagate
        /// to the caller.
        /// </summary>
        internal static bool InitializeCommandLineFileSchema(string fileName)
        {
            try
            {
                SetFileSchema(fileName, CommandLineStorage.CreateTable);
                using (SQLiteConnection connection = GetConnection(fileName))
                {
                    return connection.State == ConnectionState.Open;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        internal static void SetStringTypeCommandParameters(SQLiteCommand command, string name, string value)
        {
            // A null string is stored as SQL NULL.
            SetParameter(command, name, DbType.String, (object)value ?? DBNull.Value);
        }

        internal static void SetIntTypeCommandParameters(SQLiteCommand command, string name, int value)
        {
            SetParameter(command, name, DbType.Int32, value);
        }

        internal static void SetInt64TypeCommandParameters(SQLiteCommand command, string name, long value)
        {
            SetParameter(command, name, DbType.Int64, value);
        }

        internal static void SetDoubleTypeCommandParameters(SQLiteCommand command, string name, double value)
        {
            SetParameter(command, name, DbType.Double, value);
        }

        internal static void SetDateTimeTypeCommandParameters(SQLiteCommand command, string name, DateTime value)
        {
            SetParameter(command, name, DbType.DateTime, value);
        }

        // Parameters are named in the SQL with '@'; callers pass the name with or without it.
        private static void SetParameter(SQLiteCommand command, string name, DbType type, object value)
        {
            string parameterName = name.StartsWith("@", StringComparison.Ordinal) ? name : "@" + name;
            // Reusing a name replaces only the value, and the parameter keeps the DbType it was
            // first added with.
            if (command.Parameters.Contains(parameterName))
            {
                command.Parameters[parameterName].Value = value;
                return;
            }
            SQLiteParameter parameter = new SQLiteParameter(parameterName, type);
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
