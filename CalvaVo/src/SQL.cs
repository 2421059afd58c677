/*
 * Reads and writes SQL Server rows for custom profiles, per-file and per-command-line model
 * results, malware details, thumbs counts, the Sirius analysis merge, user token balances, signer
 * checks, product hash checks and trial dates, with table names taken from CurrentData. Each
 * method opens its own SqlConnection from CurrentData.SQLConnectionString and disposes it before
 * returning, so no connection is shared between calls. Values go in as command parameters, while
 * table names and one column name are spliced into the command text. Database errors become return
 * values (false, empty string or list, null tuple, -1, a fallback date) or out error messages,
 * though some methods catch only SqlException or JsonException. The command-line methods try a
 * lookup keyed on CommandLineDeduper's canonical hash before falling back to the raw line, and the
 * signer check shares a process-wide cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace CalvaVo
{
    internal partial class SQL
    {
        #region CustomProfile

        /// <summary>
        /// Returns true as soon as the reader reports any row for the name, without reading a
        /// column. Zero rows and any exception, including a failed connection, both give false, so
        /// a caller cannot tell "absent" from "unreachable".
        /// </summary>
        internal static bool IsCustomProfileNameInSQLDatabase(string CustomProfileName)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    // Only the profile name goes through a parameter; the table name from
                    // CurrentData is concatenated into the command text between two cqa fragments.
                    using (SqlCommand DatabaseCommand =
                           new SqlCommand($"{cqa(null, 1577, 4)}{CurrentData.CustomProfileTableName}{cqa(null, 1580, 7)}", Connection))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        // The parameter name comes from cqa and has to match the placeholder in
                        // the command text, or ExecuteReader fails and the catch returns false.
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 1587, 8), CustomProfileName);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            // Returning from inside the nested using blocks still disposes the
                            // reader, the command and the connection in that order.
                            if (Reader.HasRows)
                            {
                                // CustomProfileName IS already in the database
                                return true;
                            }
                        }
                    }
                }

                // CustomProfileName is NOT already in the database
                return false;
            }
            catch (Exception Exception)
            {
                // Every exception type is swallowed here, so "not found" is also the answer when
                // the server cannot be reached.
                return false;
            }
        }
        
        /// <summary>
        /// Looks a row up by the profile text and returns column 0 of the last row read. No rows
        /// give an empty string, and any exception gives a fixed cqa string instead, which callers
        /// must tell apart from a real stored value.
        /// </summary>
        internal static string IsCustomProfileInSQLDatabase(string CustomProfile)
        {
            try
            {
                // Starts as empty so that a query with no rows returns string.Empty rather than
                // null.
                string Result = string.Empty;

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    using (SqlCommand DatabaseCommand =
                           new SqlCommand($"{cqa(null, 1595, 7)}{CurrentData.CustomProfileTableName}{cqa(null, 1602, 8)}", Connection))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 1610, 2), CustomProfile);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.HasRows)
                            {
                                // The loop overwrites Result on each row, so when several rows
                                // match the last one wins; for rows "A" then "B" the method
                                // returns "B".
                                while (Reader.Read())
                                {
                                    // GetString throws on a database null, and that exception
                                    // lands in the catch below, giving the fallback string instead
                                    // of an empty one.
                                    Result = Reader.GetString(0);
                                }
                            }
                        }
                    }
                }

                return Result;
            }
            catch (Exception Exception)
            {
                // Any failure, from a connection error to a null column, gives this fixed string.
                return cqa(null, 9789, 6);
            }
        }

        /// <summary>
        /// Same lookup pattern as the method above but keyed by profile name. The last matching
        /// row's column 0 is returned, an empty string when nothing matches, and a separate cqa
        /// fallback string on any exception.
        /// </summary>
        internal static string GetCustomProfileFromSQLDatabase(string CustomProfileName)
        {
            try
            {
                string Result = string.Empty;

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    using (SqlCommand DatabaseCommand =
                           new SqlCommand($"{cqa(null, 1618, 5)}{CurrentData.CustomProfileTableName}{cqa(null, 1623, 0)}", Connection))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 1631, 0), CustomProfileName);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.HasRows)
                            {
                                // With several matching rows only the last row's value survives
                                // the loop.
                                while (Reader.Read())
                                {
                                    Result = Reader.GetString(0);
                                }
                            }
                        }
                    }
                }

                return Result;
            }
            catch (Exception Exception)
            {
                // The fallback differs from the one used by IsCustomProfileInSQLDatabase, so a
                // caller comparing against it must use this method's value.
                return cqa(null, 12195, 8);
            }
        }

        /// <summary>
        /// Runs one non-query with the client version, profile name and profile text bound as
        /// parameters. Nothing is returned and every exception is swallowed, so a failed upload is
        /// silent; a caller that needs confirmation has to query again afterwards.
        /// </summary>
        internal static void UploadCustomProfileToSQLDatabase(string ClientVersion, string CustomProfileName, string CustomProfile)
        {
            try
            {
                // The interpolated text is passed as the format string with no format arguments,
                // so it must not contain brace characters, or string.Format throws, which the
                // empty catch then hides.
                string SQLCommand = string.Format(
                    CultureInfo.InvariantCulture,
                    //format
                    $"{cqa(null, 1639, 0)}{CurrentData.CustomProfileTableName}{cqa(null, 1649, 4)}");

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    // The command is built without a connection. The next statement attaches one,
                    // and ExecuteNonQuery needs it.
                    using (SqlCommand DatabaseCommand = new SqlCommand(SQLCommand))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 1659, 6), ClientVersion);

                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 1665, 4), CustomProfileName);

                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 5037, 3), CustomProfile);

                        // The number of affected rows is discarded, so zero rows written looks the
                        // same as success to the caller.
                        DatabaseCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Exception)
            { }
        }
        #endregion
        #region .NET & Command Line Model Results
        /// <summary>
        /// Reads column 0 of the first row for a file hash and size. It is a JSON array of objects
        /// with int values, and each object maps to a Tuple of two keyed values. For example, an
        /// element whose two keyed values are 3 and 87 becomes Tuple(3, 87). Only SqlException is
        /// caught, so bad JSON or an element missing a key throws to the caller.
        /// </summary>
        internal static List<Tuple<int, int>> GetAllModelResults(string tableName, string fileHash, long fileSize)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    using (SqlCommand DatabaseCommand =
                           new SqlCommand(string.Format($"{cqa(null, 8681, 2)}", tableName), Connection))
                    {
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        // Hash and size are both bound, so a row matches only when both agree; the
                        // same hash with a different size is a miss.
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 6610, 4), fileHash);
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 29026, 0), fileSize);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            // Only the first row is looked at. A database null in column 0, or no
                            // row at all, falls through to the empty list at the end.
                            if (Reader.Read() && !Reader.IsDBNull(0))
                            {
                                // Each element must hold both keys read below; a missing key makes
                                // the dictionary indexer throw KeyNotFoundException, which this
                                // method does not catch.
                                List<Dictionary<string, int>> modelsData = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(Reader.GetString(0));

                                // Convert to the required format
                                return modelsData.Select(x => Tuple.Create(x[cqa(null, 29063, 5)], x[cqa(null, 29072, 0)])).ToList() ?? new List<Tuple<int, int>>();
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // Fallback or return empty if throwing an exception is undesirable
            }

            // Reached on no row, on a null column and after a SqlException, so an empty list does
            // not say which of these happened.
            return new List<Tuple<int, int>> { };
        }

        /// <summary>
        /// Looks up model results for a command line in two stages: first by the canonical hash
        /// from CommandLineDeduper against cache_key, then by the raw line. The first stage to find
        /// a non-null column 0 wins. SqlException and JsonException give an empty list; other
        /// exceptions, such as a missing JSON key, propagate.
        /// </summary>
        internal static List<Tuple<int, int>> GetAllCommandLineModelResults(string tableName, string commandLine)
        {
            try
            {
                string cacheKey = string.Empty;
                try
                {
                    // Normalization is best-effort. A null result or any exception leaves the key
                    // empty, which skips the hash lookup entirely and goes straight to the
                    // raw-line query.
                    var normalized = CommandLineDeduper.Normalize(commandLine, null);
                    cacheKey = normalized?.CanonicalHash ?? string.Empty;
                }
                catch
                {
                    cacheKey = string.Empty;
                }

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    // An empty key would match rows whose cache_key is empty, so the hash lookup
                    // runs only when a hash was actually produced.
                    if (!string.IsNullOrEmpty(cacheKey))
                    {
                        // Both queries share the connection opened above. The first reader is
                        // disposed before the second command runs, which SqlClient requires unless
                        // multiple active result sets are enabled.
                        using (SqlCommand cmd = new SqlCommand(
                            string.Format(
                                System.Globalization.CultureInfo.InvariantCulture,
                                "SELECT analysis_json FROM [{0}] WHERE cache_key=@k",
                                tableName),
                            Connection))
                        {
                            cmd.CommandTimeout = CurrentData.CommandTimeout;
                            // This cqa parameter name has to match the @k placeholder in the
                            // literal query text.
                            cmd.Parameters.AddWithValue(cqa(null, 8356, 8), cacheKey);

                            using (SqlDataReader r = cmd.ExecuteReader())
                            {
                                // A row found with a null analysis_json does not end the search,
                                // so control falls through to the raw-line query.
                                if (r.Read() && !r.IsDBNull(0))
                                {
                                    var parsed = JsonConvert
                                        .DeserializeObject<List<Dictionary<string, int>>>(r.GetString(0));

                                    // A hit here returns at once, so the raw-line query is skipped
                                    // even if its row holds different data.
                                    return
                                        parsed.Select(x => Tuple.Create(x[cqa(null, 8365, 2)], x[cqa(null, 8370, 0)]))
                                               .ToList() ??
                                        new List<Tuple<int, int>>();
                                }
                            }
                        }
                    }

                    // The fallback matches on the raw command line text, so two lines that differ
                    // only in ways the normalizer ignores will not match here.
                    using (SqlCommand DatabaseCommand =
                           new SqlCommand(string.Format($"{cqa(null, 8722, 0)}", tableName), Connection))
                    {
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        // A null command line is sent as an empty string, so it matches rows
                        // stored with an empty line rather than rows holding a database null.
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 33618, 1), commandLine ?? string.Empty);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.Read() && !Reader.IsDBNull(0))
                            {
                                List<Dictionary<string, int>> modelsData = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(Reader.GetString(0));

                                // Convert to the required format
                                return modelsData.Select(x => Tuple.Create(x[cqa(null, 8365, 2)], x[cqa(null, 8376, 6)])).ToList() ?? new List<Tuple<int, int>>();
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // SqlException and JsonException both map to an empty list; any other exception
                // type leaves the method.
                return new List<Tuple<int, int>> { };
            }
            catch (JsonException)
            {
                return new List<Tuple<int, int>> { };
            }

            // Reached when neither lookup found a row with a non-null column 0.
            return new List<Tuple<int, int>> { };
        }
        #endregion
        #region Malware Details
        /// <summary>
        /// Returns the first matching row's three text columns for a hash and size, with each
        /// database null mapped to a C# null on its own. An empty result and a row whose three
        /// columns are all null give the same all-null tuple, as does a SqlException.
        /// </summary>
        internal static (string MalwareType, string MalwareName, string Report) GetMalwareDetails(string tableName, string fileHash, long fileSize)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    using (SqlCommand DatabaseCommand = new SqlCommand(
                        string.Format($"{cqa(null, 8380, 7)}", tableName), Connection))
                    {
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 31291, 6), fileHash);
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 933, 3), fileSize);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            // Only the first row is read; any further rows for the same hash and
                            // size are ignored.
                            if (Reader.Read())
                            {
                                return (
                                    MalwareType: Reader.IsDBNull(0) ? null : Reader.GetString(0),
                                    MalwareName: Reader.IsDBNull(1) ? null : Reader.GetString(1),
                                    Report: Reader.IsDBNull(2) ? null : Reader.GetString(2)
                                );
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // Return null values if SQL exception occurs
            }

            // Also reached after a SqlException is caught, so callers see the same all-null tuple
            // for "no row" and "query failed".
            return (MalwareType: null, MalwareName: null, Report: null);
        }

        /// <summary>
        /// Same two-stage lookup as GetAllCommandLineModelResults, but returns malware type, name
        /// and report. Unlike that method, a row found by cache_key returns at once even when all
        /// three columns are null, so the raw-line query only runs when the hash lookup finds no
        /// row.
        /// </summary>
        internal static (string MalwareType, string MalwareName, string Report) GetCommandLineMalwareDetails(string tableName, string commandLine)
        {
            try
            {
                string cacheKey = string.Empty;
                try
                {
                    // A null normalizer result or an exception leaves the key empty and skips the
                    // hash lookup.
                    var normalized = CommandLineDeduper.Normalize(commandLine, null);
                    cacheKey = normalized?.CanonicalHash ?? string.Empty;
                }
                catch
                {
                    cacheKey = string.Empty;
                }

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    if (!string.IsNullOrEmpty(cacheKey))
                    {
                        using (SqlCommand cmd = new SqlCommand(
                            string.Format(
                                System.Globalization.CultureInfo.InvariantCulture,
                                "SELECT MALWARETYPE, MALWARENAME, REPORT FROM [{0}] WHERE cache_key=@k",
                                tableName),
                            Connection))
                        {
                            cmd.CommandTimeout = CurrentData.CommandTimeout;
                            cmd.Parameters.AddWithValue(cqa(null, 8356, 8), cacheKey);
                            using (SqlDataReader r = cmd.ExecuteReader())
                            {
                                // Any row ends the search here, whatever its column values,
                                // because there is no null check before returning.
                                if (r.Read())
                                {
                                    return (
                                        MalwareType: r.IsDBNull(0) ? null : r.GetString(0),
                                        MalwareName: r.IsDBNull(1) ? null : r.GetString(1),
                                        Report:      r.IsDBNull(2) ? null : r.GetString(2)
                                    );
                                }
                            }
                        }
                    }

                    using (SqlCommand DatabaseCommand = new SqlCommand(
                        string.Format($"{cqa(null, 33663, 6)}", tableName), Connection))
                    {
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        // A null command line is sent as an empty string rather than a database
                        // null.
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 33672, 0), commandLine ?? string.Empty);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.Read())
                            {
                                return (
                                    MalwareType: Reader.IsDBNull(0) ? null : Reader.GetString(0),
                                    MalwareName: Reader.IsDBNull(1) ? null : Reader.GetString(1),
                                    Report: Reader.IsDBNull(2) ? null : Reader.GetString(2)
                                );
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // Return null values if SQL exception occurs
            }

            // Exceptions other than SqlException are not caught here and reach the caller.
            return (MalwareType: null, MalwareName: null, Report: null);
        }
        #endregion
        #region Thumbs
        /// <summary>
        /// Reads two integer counts from the first row for a hash and size, mapping each database
        /// null to null separately. For a row holding 5 and NULL the result is Tuple(5, null). No
        /// row and a SqlException both give Tuple(null, null).
        /// </summary>
        internal static Tuple<int?, int?> GetThumbs(string tableName, string fileHash, long fileSize)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    using (SqlCommand DatabaseCommand = new SqlCommand(
                        string.Format($"{cqa(null, 8384, 1)}", tableName), Connection))
                    {
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 31263, 8), fileHash);
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 21751, 6), fileSize);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.Read())
                            {
                                int? thumbsUp = null;
                                int? thumbsDown = null;

                                if (!Reader.IsDBNull(0))
                                    thumbsUp = Reader.GetInt32(0);
                                if (!Reader.IsDBNull(1))
                                    thumbsDown = Reader.GetInt32(1);

                                return Tuple.Create(thumbsUp, thumbsDown);
                            }
                            else
                            {
                                return Tuple.Create<int?, int?>(null, null);
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // Declared as typed nullables so that Tuple.Create infers Tuple<int?, int?>;
                // passing bare nulls would not compile without explicit type arguments, as in the
                // else branch above.
                int? thumbsUp = null;
                int? thumbsDown = null;

                return Tuple.Create(thumbsUp, thumbsDown);
            }
        }

        /// <summary>
        /// Runs a non-query whose format takes the table as {0} and one of two cqa fragments,
        /// chosen by isThumbsUp, as {1}. If any row was affected, a second query on the same open
        /// connection reads both counts back. Zero affected rows, no row on re-read and a
        /// SqlException all return Tuple(null, null).
        /// </summary>
        internal static Tuple<int?, int?> UpdateThumbs(string tableName, string fileHash, long fileSize, bool isThumbsUp)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    using (SqlCommand DatabaseCommand = new SqlCommand(
                        string.Format($"{cqa(null, 8405, 8)}", tableName, isThumbsUp ? cqa(null, 8489, 5) : cqa(null, 8495, 8)), Connection))
                    {
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 31259, 6), fileHash);
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 22635, 1), fileSize);

                        int rowsAffected = DatabaseCommand.ExecuteNonQuery();

                        // Zero rows means no row matched the hash and size, so nothing was changed
                        // and the re-read is skipped.
                        if (rowsAffected != 0)
                        {
                            // Update was successful, fetch updated values of thumbsUp and thumbsDown
                            using (SqlCommand getUpdatedCommandThumbs = new SqlCommand(
                                string.Format($"{cqa(null, 8380, 1)}", tableName), Connection))
                            {
                                getUpdatedCommandThumbs.CommandTimeout = CurrentData.CommandTimeout;
                                getUpdatedCommandThumbs.Parameters.AddWithValue(cqa(null, 31259, 6), fileHash);
                                getUpdatedCommandThumbs.Parameters.AddWithValue(cqa(null, 20281, 5), fileSize);

                                using (SqlDataReader Reader = getUpdatedCommandThumbs.ExecuteReader())
                                {
                                    if (Reader.Read())
                                    {
                                        int? thumbsUp = null;
                                        int? thumbsDown = null;

                                        // Each count is converted on its own, so a null in one
                                        // column does not hide a value in the other.
                                        if (!Reader.IsDBNull(0))
                                            thumbsUp = Reader.GetInt32(0);
                                        if (!Reader.IsDBNull(1))
                                            thumbsDown = Reader.GetInt32(1);

                                        return Tuple.Create(thumbsUp, thumbsDown);
                                    }
                                    else
                                    {
                                        return Tuple.Create<int?, int?>(null, null);
                                    }
                                }
                            }
                        }
                        else
                        {
                            return Tuple.Create<int?, int?>(null, null);
                        }
                    }
                }
            }
            catch (SqlException)
            {
                int? thumbsUp = null;
                int? thumbsDown = null;
                return Tuple.Create(thumbsUp, thumbsDown);
            }
        }
        #endregion
        #region Sirius Analysis
        /// <summary>
        /// Shared by IsDigitalSignatureVoodooVerified across calls and threads. It maps a signer
        /// string to the last result found in the database, including 0 for a signer with no row. A
        /// cached 0 therefore keeps being returned after the signer is added to the database, until
        /// the entry is removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> _digitalSignatureVoodooCache = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Merges one file's model results into the Sirius analysis table keyed by hash and size.
        /// It reads any stored JSON, builds the current list from siriusLLMResult, and returns
        /// false without writing when every current model is already stored. Otherwise it merges
        /// the lists, where a current probability replaces a stored one for the same model and
        /// stored-only models are kept. It then inserts a full row or updates only the analysis and
        /// malware columns. It returns true when the write affected a row.
        /// </summary>
        internal static bool AddOrUpdateSiriusAnalysis(
            int trustedFile,
            int? safeFile,
            int instructionType,
            string fileName,
            string filePath,
            string fileHash,
            string filePublisher,
            long fileSize,
            int? smartScreenResult,
            string user, int userManuallyAllowed,
            int userFalsePositive,
            int? manualVerdict,
            DateTime? manualVerdictDate,
            string malwareAnalyst,
            List<Tuple<int, int>> siriusLLMResult,
            int? thumbsUp,
            int? thumbsDown,
            object malwareType,
            object malwareName,
            string analysisReport)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    // All queries below share this one connection, so each reader must be disposed
                    // before the next command executes.
                    Connection.Open();

                    string tableName = CurrentData.SiriusAnalysisTableName;

                    // Check if record with FILEHASH and FILESIZE already exists
                    string checkExistingCommand = string.Format($"{cqa(null, 8380, 4)}", tableName);

                    string existingModelsJson = null;
                    // exists records whether a row was found at all, even when its stored JSON is
                    // null; that choice decides between insert and update further down.
                    bool exists = false;

                    using (SqlCommand checkCommand = new SqlCommand(checkExistingCommand, Connection))
                    {
                        checkCommand.CommandTimeout = CurrentData.CommandTimeout;
                        checkCommand.Parameters.AddWithValue(cqa(null, 31291, 6), fileHash);
                        checkCommand.Parameters.AddWithValue(cqa(null, 7206, 1), fileSize);

                        using (SqlDataReader reader = checkCommand.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                exists = true;
                                if (!reader.IsDBNull(0))
                                {
                                    existingModelsJson = reader.GetString(0);
                                }
                            }
                        }
                    }

                    // Requires a non-null siriusLLMResult; a null list throws
                    // ArgumentNullException from Select, which neither catch handles. The
                    // anonymous type serializes with the property names Model and Probability.
                    var currentModelsData = siriusLLMResult.Select(x => new { Model = x.Item1, Probability = x.Item2 }).ToList();

                    // Handle existing record
                    if (exists && existingModelsJson != null)
                    {
                        // Parse existing data
                        var existingModelsData = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(existingModelsJson);
                        // Collects the model ids already stored, and the containment test below
                        // runs against this list.
                        var existingModels = existingModelsData.Select(x => x[cqa(null, 7213, 6)]).ToList();

                        // Nothing to update when every current model is already stored
                        if (currentModelsData.Select(x => x.Model).All(m => existingModels.Contains(m)))
                        {
                            return false;
                        }

                        // Example: stored (1,80),(2,60) and current (2,90),(3,40). Model 3 is new,
                        // so the merge goes ahead and appends model 1, giving
                        // (2,90),(3,40),(1,80); model 2 keeps the current probability of 90.
                        currentModelsData.AddRange(
                            existingModelsData.Where(x => !currentModelsData.Any(c => c.Model == x[cqa(null, 7219, 6)])).Select(x => new { Model = x[cqa(null, 7219, 6)], Probability = x[cqa(null, 7221, 0)] }).ToList()
                        );
                    }

                    // Convert the combined analysis data to JSON
                    string analysisDataJson = JsonConvert.SerializeObject(currentModelsData);

                    // Only a missing row takes the insert path; an existing row never has its
                    // trust, user or thumbs columns rewritten by this method.
                    if (!exists)
                    {
                        // Insert new record if not exists
                        using (SqlCommand insertCommand = new SqlCommand(
                            string.Format($"{cqa(null, 8420, 7)}", tableName), Connection))
                        {
                            insertCommand.CommandTimeout = CurrentData.CommandTimeout;
                            insertCommand.Parameters.AddWithValue(cqa(null, 7233, 5), trustedFile);
                            // A C# null parameter value counts as "not supplied" in SqlClient, so
                            // missing nullable values are sent as DBNull.Value.
                            insertCommand.Parameters.AddWithValue(cqa(null, 5253, 2), safeFile.HasValue ? (object)safeFile.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 5253, 2), instructionType);
                            // Empty or null names, paths, publishers and users are stored as empty
                            // strings rather than database nulls.
                            insertCommand.Parameters.AddWithValue(cqa(null, 5258, 7), string.IsNullOrEmpty(fileName) ? "" : fileName);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33720, 1), string.IsNullOrEmpty(filePath) ? "" : filePath);
                            insertCommand.Parameters.AddWithValue(cqa(null, 31259, 6), fileHash);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7246, 0), string.IsNullOrEmpty(filePublisher) ? "" : filePublisher);
                            insertCommand.Parameters.AddWithValue(cqa(null, 20281, 5), fileSize);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7239, 8), smartScreenResult.HasValue ? (object)smartScreenResult.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 5260, 0), string.IsNullOrEmpty(user) ? "" : user);
                            insertCommand.Parameters.AddWithValue(cqa(null, 5253, 2), userManuallyAllowed);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33748, 7), userFalsePositive);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7250, 3), manualVerdict.HasValue ? (object)manualVerdict.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7253, 0), manualVerdictDate.HasValue ? (object)manualVerdictDate.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7256, 1), malwareAnalyst ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7262, 7), analysisDataJson ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 31249, 1), thumbsUp.HasValue ? (object)thumbsUp.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 20472, 5), thumbsDown.HasValue ? (object)thumbsDown.Value : DBNull.Value);
                            // malwareType and malwareName pass through unchanged, so a caller with
                            // no value has to supply DBNull.Value itself.
                            insertCommand.Parameters.AddWithValue(cqa(null, 7270, 0), malwareType);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33764, 3), malwareName);
                            insertCommand.Parameters.AddWithValue(cqa(null, 31277, 6), analysisReport ?? (object)DBNull.Value);

                            // True only when the insert reports at least one affected row.
                            return insertCommand.ExecuteNonQuery() > 0;
                        }
                    }
                    else
                    {
                        // Update only the ANALYSIS column if record exists
                        using (SqlCommand updateCommand = new SqlCommand(
                            string.Format($"{cqa(null, 8628, 4)}", tableName), Connection))
                        {
                            updateCommand.CommandTimeout = CurrentData.CommandTimeout;
                            updateCommand.Parameters.AddWithValue(cqa(null, 31263, 8), fileHash);
                            updateCommand.Parameters.AddWithValue(cqa(null, 7845, 0), fileSize);
                            updateCommand.Parameters.AddWithValue(cqa(null, 7854, 0), analysisDataJson ?? (object)DBNull.Value);
                            updateCommand.Parameters.AddWithValue(cqa(null, 7861, 5), malwareType);
                            updateCommand.Parameters.AddWithValue(cqa(null, 7868, 5), malwareName);
                            updateCommand.Parameters.AddWithValue(cqa(null, 7875, 4), analysisReport ?? (object)DBNull.Value);

                            return updateCommand.ExecuteNonQuery() > 0;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // A database error and a stored JSON string that fails to parse both give false;
                // other exception types propagate.
                return false;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Merges one command line's model results into the Sirius command-line table. It first
        /// looks for an existing row by normalized hash, then by the raw line. It merges model
        /// lists the same way AddOrUpdateSiriusAnalysis does, then inserts a full row or updates by
        /// whichever key matched. The insert stores the canonical form, bucket key and hash from
        /// CommandLineDeduper as well. It returns true when the write affected a row.
        /// </summary>
        internal static bool AddOrUpdateSiriusCommandLine(
            bool action,
            bool approved,
            string commandLine,
            string arguments,
            string processPath,
            string parentProcessPath,
            int? userManuallyAllowed,
            int? userFalsePositive,
            int? totalBlocks,
            int? manualVerdict,
            DateTime? manualVerdictDate,
            string malwareAnalyst,
            List<Tuple<int, int>> siriusLLMResult,
            int? thumbsUp,
            int? thumbsDown,
            object malwareType,
            object malwareName,
            string analysisReport)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    Connection.Open();

                    string tableName = CurrentData.SiriusCommandLinesTableName;
                    // Null and empty inputs both become an empty string, so they are stored and
                    // matched identically.
                    string commandLineValue = string.IsNullOrEmpty(commandLine) ? "" : commandLine;
                    string argumentsValue = string.IsNullOrEmpty(arguments) ? "" : arguments;
                    string canonicalValue = string.Empty;
                    string bucketValue = string.Empty;
                    // These start empty and stay non-null through the normalization below, so the
                    // DBNull fallbacks later never apply and a failed normalization stores empty
                    // strings.
                    string normalizedHash = string.Empty;

                    // Compute canonical form, bucket key, and canonical hash so the server
                    // can do secondary dedup on structurally-similar command lines. Best-effort:
                    // if Normalize throws, we still write the row with empty strings.
                    try
                    {
                        // The normalizer sees the cleaned value, so a null command line is
                        // normalized as an empty string.
                        var normalized = CommandLineDeduper.Normalize(commandLineValue, null);
                        canonicalValue = normalized?.Canonical ?? string.Empty;
                        bucketValue = normalized?.BucketKey ?? string.Empty;
                        normalizedHash = normalized?.CanonicalHash ?? string.Empty;
                    }
                    catch
                    {
                        canonicalValue = string.Empty;
                        bucketValue = string.Empty;
                        normalizedHash = string.Empty;
                    }

                    string existingModelsJson = null;
                    bool exists = false;
                    // Records which lookup found the row, because the update statement and its key
                    // parameter differ between the two paths.
                    bool existsMatchedByNormalized = false;

                    // Secondary match: look up by normalized_hash first. When the raw LINE differs
                    // but the canonical_hash is identical, the signal is merged into that row.
                    if (!string.IsNullOrEmpty(normalizedHash))
                    {
                        using (SqlCommand normalizedCheckCommand = new SqlCommand(
                            string.Format($"{cqa(null, 8380, 7)}", tableName), Connection))
                        {
                            normalizedCheckCommand.CommandTimeout = CurrentData.CommandTimeout;
                            normalizedCheckCommand.Parameters.AddWithValue(cqa(null, 7893, 0), normalizedHash);

                            using (SqlDataReader reader = normalizedCheckCommand.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    exists = true;
                                    existsMatchedByNormalized = true;
                                    if (!reader.IsDBNull(0))
                                    {
                                        existingModelsJson = reader.GetString(0);
                                    }
                                }
                            }
                        }
                    }

                    // The raw-line lookup runs only when the hash lookup found no row or was
                    // skipped.
                    if (!exists)
                    {
                        // Check if record with LINE already exists
                        string checkExistingCommand = string.Format($"{cqa(null, 8380, 7)}", tableName);

                        using (SqlCommand checkCommand = new SqlCommand(checkExistingCommand, Connection))
                        {
                            checkCommand.CommandTimeout = CurrentData.CommandTimeout;
                            checkCommand.Parameters.AddWithValue(cqa(null, 31277, 6), commandLineValue);

                            using (SqlDataReader reader = checkCommand.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    exists = true;
                                    if (!reader.IsDBNull(0))
                                    {
                                        existingModelsJson = reader.GetString(0);
                                    }
                                }
                            }
                        }
                    }

                    // Same precondition as in AddOrUpdateSiriusAnalysis: siriusLLMResult must not
                    // be null.
                    var currentModelsData = siriusLLMResult.Select(x => new { Model = x.Item1, Probability = x.Item2 }).ToList();

                    // Handle existing record
                    if (exists && existingModelsJson != null)
                    {
                        // Parse existing data
                        var existingModelsData = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(existingModelsJson);
                        var existingModels = existingModelsData.Select(x => x[cqa(null, 7213, 6)]).ToList();

                        // Nothing to update when every current model is already stored
                        if (currentModelsData.Select(x => x.Model).All(m => existingModels.Contains(m)))
                        {
                            return false;
                        }

                        // Stored models absent from the current list are appended after the
                        // current entries, so the merged JSON lists current models first. For
                        // example, stored (1,70) and current (4,20) merge to (4,20),(1,70).
                        currentModelsData.AddRange(
                            existingModelsData.Where(x => !currentModelsData.Any(c => c.Model == x[cqa(null, 7219, 6)])).Select(x =>
                                new { Model = x[cqa(null, 7219, 6)], Probability = x[cqa(null, 8131, 0)] }).ToList()
                        );
                    }

                    // Convert the combined analysis data to JSON
                    string analysisDataJson = JsonConvert.SerializeObject(currentModelsData);

                    if (!exists)
                    {
                        // Insert new record if not exists
                        using (SqlCommand insertCommand = new SqlCommand(
                            string.Format($"{cqa(null, 8420, 7)}", tableName), Connection))
                        {
                            insertCommand.CommandTimeout = CurrentData.CommandTimeout;
                            // The two booleans are bound as bool values, which SqlClient sends as
                            // bit.
                            insertCommand.Parameters.AddWithValue(cqa(null, 7854, 0), action);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7233, 5), approved);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33752, 4), commandLineValue);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33752, 4), argumentsValue);
                            insertCommand.Parameters.AddWithValue(cqa(null, 31059, 2), processPath ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 34347, 9), parentProcessPath ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33735, 4), userManuallyAllowed.HasValue ? (object)userManuallyAllowed.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33735, 4), userFalsePositive.HasValue ? (object)userFalsePositive.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33736, 5), totalBlocks.HasValue ? (object)totalBlocks.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7250, 3), manualVerdict.HasValue ? (object)manualVerdict.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33779, 5), manualVerdictDate.HasValue ? (object)manualVerdictDate.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7256, 1), malwareAnalyst ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33801, 5), analysisDataJson ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 31249, 1), thumbsUp.HasValue ? (object)thumbsUp.Value : DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 20472, 5), thumbsDown.HasValue ? (object)thumbsDown.Value : DBNull.Value);
                            // Unlike the file variant, null malware values are converted to
                            // DBNull.Value here.
                            insertCommand.Parameters.AddWithValue(cqa(null, 7270, 0), malwareType ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 33765, 5), malwareName ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 7875, 4), analysisReport ?? (object)DBNull.Value);
                            // Stores the normalized forms so that a later call with a differently
                            // written but equivalent line can find this row by hash.
                            insertCommand.Parameters.AddWithValue(cqa(null, 31291, 6), canonicalValue ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 34358, 3), bucketValue ?? (object)DBNull.Value);
                            insertCommand.Parameters.AddWithValue(cqa(null, 34361, 0), normalizedHash ?? (object)DBNull.Value);
                            return insertCommand.ExecuteNonQuery() > 0;
                        }
                    }
                    else
                    {
                        // Update record if exists. Two SQL paths:
                        //   - Matched via normalized_hash: UPDATE by NORMALIZED_HASH (different raw line OK)
                        //   - Matched via raw line: UPDATE by LINE only
                        // Both update ANALYSIS, the malware triple and the normalization columns.
                        string updateSql = existsMatchedByNormalized
                            ? string.Format($"{cqa(null, 33851, 8)}", tableName)
                            : string.Format($"{cqa(null, 33929, 6)}", tableName);

                        using (SqlCommand updateCommand = new SqlCommand(updateSql, Connection))
                        {
                            updateCommand.CommandTimeout = CurrentData.CommandTimeout;
                            // Exactly one key parameter is bound, matching the key used by the
                            // chosen statement.
                            if (existsMatchedByNormalized)
                            {
                                updateCommand.Parameters.AddWithValue(cqa(null, 7893, 0), normalizedHash);
                            }
                            else
                            {
                                updateCommand.Parameters.AddWithValue(cqa(null, 33862, 0), commandLineValue);
                            }
                            updateCommand.Parameters.AddWithValue(cqa(null, 31277, 6), analysisDataJson ?? (object)DBNull.Value);
                            updateCommand.Parameters.AddWithValue(cqa(null, 33872, 5), malwareType ?? (object)DBNull.Value);
                            updateCommand.Parameters.AddWithValue(cqa(null, 33879, 6), malwareName ?? (object)DBNull.Value);
                            updateCommand.Parameters.AddWithValue(cqa(null, 31277, 6), analysisReport ?? (object)DBNull.Value);
                            // The normalization columns are rewritten on every update, so a row
                            // found by raw line gains the hash it lacked before.
                            updateCommand.Parameters.AddWithValue(cqa(null, 34358, 3), canonicalValue ?? (object)DBNull.Value);
                            updateCommand.Parameters.AddWithValue(cqa(null, 34361, 0), bucketValue ?? (object)DBNull.Value);
                            updateCommand.Parameters.AddWithValue(cqa(null, 31291, 6), normalizedHash ?? (object)DBNull.Value);

                            return updateCommand.ExecuteNonQuery() > 0;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // Database and JSON parse errors give false; other exception types reach the
                // caller.
                return false;
            }
            catch (JsonException)
            {
                return false;
            }
        }
        #endregion
        #region Users & Tokens

        /// <summary>
        /// Returns the token balance for a machine, creating the user if no row exists. An empty
        /// Guid and an unavailable network fail before any query. An existing user gets the scalar
        /// from the lookup, and a new user gets the scalar returned by the insert command. Any
        /// exception is turned into an error message, and currentTokens stays 0 on failure.
        /// </summary>
        internal static bool CheckOrRegisterUser(Guid machineId, string email, out int currentTokens, out string errorMessage)
        {
            currentTokens = 0;
            errorMessage = string.Empty;

            if (machineId == Guid.Empty)
            {
                errorMessage = cqa(null, 7885, 3);
                return false;
            }

            // GetIsNetworkAvailable only reports that some network interface is up; the server can
            // still be unreachable, which then surfaces through the catch blocks.
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                errorMessage = cqa(null, 7892, 5);
                return false;
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    // Check if user with that MachineId already exists
                    using (SqlCommand command = new SqlCommand(cqa(null, 7897, 4), connection))
                    {
                        command.Parameters.AddWithValue(cqa(null, 8017, 1), machineId);

                        object result = command.ExecuteScalar();
                        // ExecuteScalar returns null only when there is no row. A row holding a
                        // database null returns DBNull.Value, and Convert.ToInt32 throws
                        // InvalidCastException on it, which the general catch turns into an error
                        // message.
                        if (result != null)
                        {
                            currentTokens = Convert.ToInt32(result);
                            return true;
                        }
                    }

                    // New user — insert with 50000 tokens
                    using (SqlCommand command = new SqlCommand(cqa(null, 7931, 5), connection))
                    {
                        command.Parameters.AddWithValue(cqa(null, 7998, 8), machineId);
                        command.Parameters.AddWithValue(cqa(null, 8009, 3),
                            !string.IsNullOrEmpty(email) ? (object)email : DBNull.Value);
                        // The value 50000 is bound to three separate parameters of the insert.
                        command.Parameters.AddWithValue(cqa(null, 7999, 7), 50000);
                        command.Parameters.AddWithValue(cqa(null, 8071, 1), 50000);
                        command.Parameters.AddWithValue(cqa(null, 8320, 1), 50000);

                        // The direct cast requires the scalar to be a boxed int; a null or a
                        // different numeric type throws and is reported through the general catch.
                        currentTokens = (int)command.ExecuteScalar();
                        return true;
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException message is appended to a cqa prefix so the caller sees the
                // server's reason.
                errorMessage = cqa(null, 8332, 4) + ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = cqa(null, 8389, 0) + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads one user row by machine id and returns the token count only when the row's active
        /// flag is true. An inactive user and a missing user each get a formatted message that
        /// includes the machine id. currentTokens stays 0 in every failure case.
        /// </summary>
        internal static bool GetCurrentTokens(Guid machineId, out int currentTokens, out string errorMessage)
        {
            currentTokens = 0;
            errorMessage = string.Empty;

            if (machineId == Guid.Empty)
            {
                errorMessage = cqa(null, 7892, 5);
                return false;
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand(cqa(null, 8415, 7), connection))
                    {
                        command.Parameters.AddWithValue(cqa(null, 7892, 5), machineId);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Columns are found by name through GetOrdinal, which throws
                                // IndexOutOfRangeException when a name is missing; the general
                                // catch reports it. GetBoolean requires a bit column.
                                bool isActive = reader.GetBoolean(reader.GetOrdinal(cqa(null, 8422, 8)));
                                if (!isActive)
                                {
                                    // An inactive account returns false before the token count is
                                    // read, so currentTokens is 0 here.
                                    errorMessage = string.Format(
                                        CultureInfo.InvariantCulture,
                                        cqa(null, 8433, 7), machineId);
                                    return false;
                                }

                                currentTokens = reader.GetInt32(reader.GetOrdinal(cqa(null, 8447, 6)));
                                return true;
                            }

                            // Reached when the reader has no row for the machine id.
                            errorMessage = string.Format(
                                CultureInfo.InvariantCulture,
                                cqa(null, 8454, 1), machineId);
                            return false;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // The message and the SQL Server error number are passed as format arguments to a
                // cqa format string.
                errorMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    cqa(null, 8460, 2), ex.Message, ex.Number);
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = cqa(null, 8513, 6) + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deducts a positive amount from a machine's balance. It validates the input, reads the
        /// balance with a scalar query, rejects amounts larger than the balance, then runs a second
        /// command whose scalar result is the new balance. For example, a balance of 120 and a
        /// deduction of 50 pass the check, while a balance of 30 and a deduction of 50 give a
        /// message formatted with 30 and 50.
        /// </summary>
        internal static bool DeductTokens(Guid machineId, int tokensToDeduct, out int currentTokens, out string errorMessage)
        {
            currentTokens = 0;
            errorMessage = string.Empty;

            if (machineId == Guid.Empty)
            {
                errorMessage = cqa(null, 47253, 1);
                return false;
            }

            // Zero and negative amounts are rejected before any database work, so the check below
            // only ever compares positive amounts.
            if (tokensToDeduct <= 0)
            {
                errorMessage = cqa(null, 8416, 7);
                return false;
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand(cqa(null, 8862, 3), connection))
                    {
                        command.Parameters.AddWithValue(cqa(null, 8422, 8), machineId);

                        object result = command.ExecuteScalar();
                        // No row for the machine id gives the same message as an empty Guid.
                        if (result == null)
                        {
                            errorMessage = cqa(null, 47253, 1);
                            return false;
                        }

                        int currentBalance = Convert.ToInt32(result);
                        // Equal amounts pass, so a balance of 50 with a deduction of 50 goes
                        // through.
                        if (currentBalance < tokensToDeduct)
                        {
                            errorMessage = string.Format(
                                CultureInfo.InvariantCulture,
                                cqa(null, 8871, 5), currentBalance, tokensToDeduct);
                            return false;
                        }
                    }

                    using (SqlCommand command = new SqlCommand(cqa(null, 47253, 1), connection))
                    {
                        command.Parameters.AddWithValue(cqa(null, 8888, 2), machineId);
                        command.Parameters.AddWithValue(cqa(null, 8888, 2), tokensToDeduct);

                        // The new balance comes from the deduction command's scalar, which must be
                        // a boxed int for this cast.
                        currentTokens = (int)command.ExecuteScalar();
                        return true;
                    }
                }
            }
            catch (SqlException ex)
            {
                // One specific SQL Server error number gets the cqa message alone; every other
                // SqlException has its message appended.
                if (ex.Number == 547)
                {
                    errorMessage = cqa(null, 44016, 3);
                    return false;
                }

                errorMessage = cqa(null, 44016, 3) + ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = cqa(null, 8894, 2) + ex.Message;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Returns a signer's verification value: a cached result if present, 1 when the local
        /// signer storage reports 1, otherwise column 1 of the last matching database row, or 0
        /// when no row matches. Database results are cached, but the local 1 is not. Any exception
        /// returns -1 without caching, so the next call retries. A null signer makes TryGetValue
        /// throw ArgumentNullException, which also ends in -1.
        /// </summary>
        internal static int IsDigitalSignatureVoodooVerified(string signer)
        {
            try
            {
                int Result;
                // A cache hit returns without touching the local storage or the database.
                if (_digitalSignatureVoodooCache.TryGetValue(signer, out Result))
                {
                    return Result;
                }

                // Only a local result of 1 short-circuits; any other local value falls through to
                // the database query.
                if (CurrentData._signersStorage.IsSignerVoodooVerified(signer) == 1)
                {
                    return 1;
                }

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    using (SqlCommand DatabaseCommand = new SqlCommand($"{cqa(null, 1577, 2)}{CurrentData.SignersVerifiedTableName}{cqa(null, 8896, 7)}", Connection))
                    {
                        // Unlike the other methods, parameters are added before the connection
                        // opens; both orders work because the parameters are only used at
                        // execution.
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 8316, 0), signer);
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.HasRows)
                            {
                                // With several matching rows the value from the last row is kept.
                                while (Reader.Read())
                                {
                                    // Reads the second column (ordinal 1) as an int; a database
                                    // null or a non-int type throws, and the catch returns -1.
                                    Result = Reader.GetInt32(1);
                                }
                            }
                            else
                            {
                                // Signer not found in SQL database
                                Result = 0;
                            }
                        }
                    }
                }

                // TryAdd keeps whatever value another thread stored first, but this call still
                // returns its own freshly read Result.
                _digitalSignatureVoodooCache.TryAdd(signer, Result);
                return Result;
            }
            catch (Exception Exception)
            {
                // -1 is not cached, so a temporary database failure does not stick.
                return -1;
            }
        }

        /// <summary>
        /// Checks whether a product and version row in the product table holds exactly FileHash in
        /// the column named by HashColumn. Because HashColumn is spliced into the query text, it is
        /// first limited to letters, digits and underscores. Any matching row returns true; no
        /// match, a rejected column name or any exception returns false.
        /// </summary>
        internal static bool IsValidQuadaTecFile(string Product, string Version, string HashColumn, string FileHash)
        {
            try
            {
                // For example, "Sha256_Hash" passes and "x;y" fails. char.IsLetterOrDigit also
                // accepts non-ASCII letters and digits, so the column name is not limited to
                // ASCII.
                if (string.IsNullOrEmpty(HashColumn) || !HashColumn.All(character => char.IsLetterOrDigit(character) || character == '_'))
                {
                    return false;
                }

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    using (SqlCommand DatabaseCommand =
                           new SqlCommand($"{cqa(null, 3937, 6)}{HashColumn}{cqa(null, 6509, 5)}{CurrentData.QuadaTecProductsTableName}{cqa(null, 7189, 8)}", Connection))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 6509, 5), Product);
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 910, 1), Version);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.HasRows)
                            {
                                while (Reader.Read())
                                {
                                    // Equals on the boxed column value against a string is true
                                    // only for a string column with the exact same text, case
                                    // included: "ABC" does not equal "abc", and a DBNull never
                                    // equals a string.
                                    if (Reader.GetValue(Reader.GetOrdinal(HashColumn)).Equals(FileHash))
                                    {
                                        // FileHash is Voodoo verified
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

                // FileHash is NOT Voodoo verified
                return false;
            }
            catch (Exception Exception)
            {
                // A bad column name that passed the character check still ends here as false,
                // because the query throws.
                return false;
            }
        }
        /// <summary>
        /// Returns the date stored for a machine name and id pair, using a default date parsed from
        /// a cqa string when no row exists. Any exception returns a second date parsed from a
        /// different cqa string. Both are parsed with the invariant culture, so the result does not
        /// depend on the machine's regional settings.
        /// </summary>
        internal static DateTime CheckTrial(string MachineName, string MachineID)
        {
            try
            {
                // Parsed before the query so that an empty result returns this default unchanged.
                DateTime Result = DateTime.Parse(cqa(null, 9952, 3), CultureInfo.InvariantCulture);

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    using (SqlCommand DatabaseCommand = new SqlCommand($"{cqa(null, 4855, 6)}{CurrentData.TrialTableName}{cqa(null, 10006, 1)}", Connection))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 4219, 5), MachineName);
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 4329, 7), MachineID);

                        using (SqlDataReader Reader = DatabaseCommand.ExecuteReader())
                        {
                            if (Reader.HasRows)
                            {
                                // With several rows for the same machine, the date from the last
                                // row read is returned.
                                while (Reader.Read())
                                {
                                    // GetDateTime requires a date or time column; a database null
                                    // throws and the catch returns the fallback date.
                                    Result = Reader.GetDateTime(0);
                                }
                            }
                        }
                    }
                }

                return Result;
            }
            catch (Exception Exception)
            {
                // A parse failure of this fallback string inside the catch would throw to the
                // caller, since nothing catches it.
                return DateTime.Parse(cqa(null, 3211, 1), CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Runs one non-query with machine name and id bound as parameters, and swallows every
        /// exception. Nothing is returned, so a caller can only learn the outcome by calling
        /// CheckTrial afterwards.
        /// </summary>
        internal static void CreateTrial(string MachineName, string MachineID)
        {
            try
            {
                string SQLCommand = string.Format(
                    CultureInfo.InvariantCulture,
                    $"{cqa(null, 10016, 1)}{CurrentData.TrialTableName}{cqa(null, 10024, 3)}");

                using (SqlConnection Connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    // Built without a connection, which is attached on the next statement before
                    // execution.
                    using (SqlCommand DatabaseCommand = new SqlCommand(SQLCommand))
                    {
                        DatabaseCommand.Connection = Connection;
                        DatabaseCommand.CommandTimeout = CurrentData.CommandTimeout;
                        Connection.Open();
                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 4219, 5), MachineName);

                        DatabaseCommand.Parameters.AddWithValue(cqa(null, 4329, 7), MachineID);

                        // The affected row count is ignored, like in
                        // UploadCustomProfileToSQLDatabase.
                        DatabaseCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Exception)
            { }
        }
    }
}
