namespace CalvaVo
{
    // The whitelist store's SQL. Formatted with the table and column names WhitelistStorage passes
    // (for the table script and the insert: {0} the table, {1}..{24} the columns); values are parameters named @Column.
    internal partial class WhitelistStorage
    {
        internal const string CreateTableProcesses = "CREATE TABLE IF NOT EXISTS {0} (" +
            "{1} DATETIME NOT NULL, " +
            "{2} TEXT, " +
            "{3} TEXT, " +
            "{4} INTEGER, " +
            "{5} TEXT, " +
            "{6} TEXT NOT NULL, " +
            "{7} TEXT, " +
            "{8} TEXT, " +
            "{9} TEXT, " +
            "{10} INTEGER, " +
            "{11} TEXT, " +
            "{12} TEXT, " +
            "{13} INTEGER, " +
            "{14} INTEGER, " +
            "{15} INTEGER, " +
            "{16} REAL, " +
            "{17} INTEGER, " +
            "{18} INTEGER, " +
            "{19} INTEGER, " +
            "{20} TEXT, " +
            "{21} INTEGER, " +
            "{22} INTEGER, " +
            "{23} INTEGER, " +
            "{24} INTEGER);";

        // {0} the parameter holding the file size, {1} the table, {2} the size column: 2 when the path is whitelisted with this size, 1 with another size.
        // Run within the table script it is a harmless select.
        internal const string IsProcessInCurrentWhiteListQuery = "SELECT MAX({2} = @{0}) FROM " + Table + " WHERE " + TableProcessColumnProcessPath + " = @" + TableProcessColumnProcessPath + ";";

        // the table script's last part: the index of the signers' lookup ({8} the publisher column)
        internal const string CreatePublisherIndex = "CREATE INDEX IF NOT EXISTS IX_{0}_{8} ON {0} ({8});";

        internal const string InsertProcessColumns = "INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24})";
        internal const string InsertProcessValues = "VALUES (@{1}, @{2}, @{3}, @{4}, @{5}, @{6}, @{7}, @{8}, @{9}, @{10}, @{11}, @{12}, @{13}, @{14}, @{15}, @{16}, @{17}, @{18}, @{19}, @{20}, @{21}, @{22}, @{23}, @{24})";

        // {0} table, {1} path, {2} hash, {3} parent path, {4} command line
        internal const string SelectProcessCommandLines = "SELECT {4} FROM {0} WHERE {1} = @{1} AND {2} = @{2} AND {3} = @{3}";

        // {0} table, {1} publisher
        internal const string SignerExistsQuery = "SELECT EXISTS (SELECT 1 FROM {0} WHERE {1} = @{1})";

        // {0} table, {1} action, {2} path, {3} manually allowed
        internal const string SelectWDACAllowedProcess = "SELECT {1} FROM {0} WHERE {2} = @{2} AND {3} = @{3}";

        // {0} path, {1} table, {2} hash, {3} parent path: the process's own entry and the entries it started as a parent
        internal const string DeleteProcessByParent = "DELETE FROM {1} WHERE {3} = @{0} OR ({0} = @{0} AND {2} = @{2} AND {3} = @{3})";

        // {0} path, {1} table, {2} time stamp: each path recorded since the given time, once
        internal const string SelectProcessPathsSince = "SELECT DISTINCT {0} FROM {1} WHERE {2} >= @{2}";

        internal const string AddVoodooAiCompositeColumn = "ALTER TABLE " + Table + " ADD COLUMN " + TableProcessColumnVoodooAiComposite + " REAL";
    }
}
