namespace CalvaVo
{
    // The command-line store's table, columns and SQL. A rule is one row, identified by its
    // command line (or the hash of its normalised form), action, process and parent process.
    internal static class StorageSql
    {
        internal const string CmdTable = "CommandLine";
        internal const string CmdCommandLine = "CommandLine";
        internal const string CmdAction = "Action";
        internal const string CmdProcessPath = "ProcessPath";
        internal const string CmdParentProcessPath = "ParentProcessPath";
        internal const string CmdSiriusLLMResult = "SiriusLLMResult";
        internal const string CmdNormalizedCommandLine = "NormalizedCommandLine";
        internal const string CmdBucketKey = "BucketKey";
        /// <summary>
        /// These strings are the stored column names. Renaming one leaves existing files with a
        /// column the SQL no longer finds.
        /// </summary>
        internal const string CmdCanonicalHash = "normalized_command_line_sha256";

        // the columns of the command-line pane's table
        internal const string PaneCommandLineColumn = CmdCommandLine;
        /// <summary>
        /// These alias the Cmd names, so renaming a Cmd column renames the pane's column too.
        /// </summary>
        internal const string PaneActionColumn = CmdAction;
        internal const string PaneProcessPathColumn = CmdProcessPath;
        internal const string PaneParentProcessPathColumn = CmdParentProcessPath;
        internal const string PaneSiriusLLMResultColumn = CmdSiriusLLMResult;

        // {0} table, {1}..{8} the columns in the order above
        internal const string CreateCommandLineTableSql =
            "CREATE TABLE IF NOT EXISTS {0} ({1} TEXT NOT NULL, {2} TEXT NOT NULL, {3} TEXT NOT NULL, {4} TEXT NOT NULL, {5} INTEGER NOT NULL DEFAULT 0, {6} TEXT, {7} TEXT, {8} TEXT);" +
            "CREATE UNIQUE INDEX IF NOT EXISTS UX_{0}_Rule ON {0} ({1}, {2}, {3}, {4});" +
            "CREATE INDEX IF NOT EXISTS IX_{0}_Hash ON {0} ({8});" +
            "CREATE INDEX IF NOT EXISTS IX_{0}_Bucket ON {0} ({7});";


        // The old row by its command line, or, when a hash predicate (" OR <hash column> = @oldHash ") is given, by that alone.
        internal static string UpdateCommandLineWithHashPredicate(string hashPredicate)
        {
            // The predicate is pasted in as SQL text, so only fixed text belongs there, and
            // @oldHash carries the value. With " OR normalized_command_line_sha256 = @oldHash "
            // the condition reads "(0 OR normalized_command_line_sha256 = @oldHash ) AND Action =
            // ...". The leading 0 is false, so only the hash decides. New key values that equal
            // another row's key break the unique index, and the update fails.
            return "UPDATE " + CmdTable + " SET " + CmdCommandLine + " = @newCommandLine, " + CmdAction + " = @newAction, " + CmdProcessPath + " = @newProcessPath, " +
                CmdParentProcessPath + " = @newParentProcessPath, " + CmdSiriusLLMResult + " = @newSiriusLLMResult, " + CmdNormalizedCommandLine + " = @newNormalizedCommandLine, " +
                CmdBucketKey + " = @newBucketKey, " + CmdCanonicalHash + " = @newCanonicalHash" +
                " WHERE (" + (string.IsNullOrEmpty(hashPredicate) ? CmdCommandLine + " = @oldCommandLine" : "0" + hashPredicate) + ") AND " + CmdAction + " = @oldAction AND " + CmdProcessPath + " = @oldProcessPath AND " +
                CmdParentProcessPath + " = @oldParentProcessPath";
        }

        /// <summary>
        /// Only the process path and the derived fields change. The command line, action and parent
        /// path stay as they are.
        /// </summary>
        private const string SetDerivedFields = " SET " + CmdProcessPath + " = @newProc, " + CmdSiriusLLMResult + " = @newResult, " + CmdNormalizedCommandLine + " = @newNorm, " +
            CmdBucketKey + " = @newBucket, " + CmdCanonicalHash + " = @newHash";

        /// <summary>
        /// A row matches by hash or by raw command line. Different command lines with the same hash
        /// are all updated.
        /// </summary>
        internal const string UpdateCommandLineBySelector = "UPDATE " + CmdTable + SetDerivedFields +
            " WHERE (" + CmdCanonicalHash + " = @selectorHash OR " + CmdCommandLine + " = @selectorCmd) AND " + CmdAction + " = @selectorAction AND " +
            CmdProcessPath + " = @selectorProc AND " + CmdParentProcessPath + " = @selectorParent";

        /// <summary>
        /// This matches the raw command line alone, for rows whose hash is still NULL.
        /// </summary>
        internal const string UpdateCommandLineByExactSelector = "UPDATE " + CmdTable + SetDerivedFields +
            " WHERE " + CmdCommandLine + " = @selectorCmd AND " + CmdAction + " = @selectorAction AND " +
            CmdProcessPath + " = @selectorProc AND " + CmdParentProcessPath + " = @selectorParent";

        /// <summary>
        /// The action is not part of the match. Without ORDER BY, LIMIT 1 gives an unspecified row
        /// when several actions match.
        /// </summary>
        internal const string SelectActionByLookupKey = "SELECT " + CmdAction + " FROM " + CmdTable +
            " WHERE " + CmdCanonicalHash + " = @hashProbe AND " + CmdProcessPath + " = @procProbe AND " + CmdParentProcessPath + " = @parentProbe LIMIT 1";

        internal const string SelectActionByRawCandidate = "SELECT " + CmdAction + " FROM " + CmdTable +
            " WHERE " + CmdCommandLine + " = @cmdProbe AND " + CmdProcessPath + " = @procProbe AND " + CmdParentProcessPath + " = @parentProbe LIMIT 1";

        /// <summary>
        /// On a clash with the unique four-column rule index, SQLite deletes the old row and
        /// inserts this one. Every column then takes the value passed, so a null derived field
        /// becomes NULL.
        /// </summary>
        internal const string InsertCommandLineOrUpdate = "INSERT OR REPLACE INTO " + CmdTable + " (" + CmdCommandLine + ", " + CmdAction + ", " + CmdProcessPath + ", " +
            CmdParentProcessPath + ", " + CmdSiriusLLMResult + ", " + CmdNormalizedCommandLine + ", " + CmdBucketKey + ", " + CmdCanonicalHash + ")" +
            " VALUES (@insertCmd, @insertAction, @insertProc, @insertParent, @insertResult, @insertNorm, @insertBucket, @insertHash)";

        internal const string UpdateActionSelectiveByHash = "UPDATE " + CmdTable + " SET " + CmdAction + " = @newAction WHERE " + CmdCanonicalHash + " = @cmdHash AND " +
            CmdAction + " = @predicateAction AND " + CmdProcessPath + " = @predicateProcess AND " + CmdParentProcessPath + " = @predicateParent";

        internal const string UpdateActionSelective = "UPDATE " + CmdTable + " SET " + CmdAction + " = @newAction WHERE " + CmdCommandLine + " = @cmdPredicate AND " +
            CmdAction + " = @predicateAction AND " + CmdProcessPath + " = @predicateProcess AND " + CmdParentProcessPath + " = @predicateParent";

        private const string AllColumns = CmdCommandLine + ", " + CmdAction + ", " + CmdProcessPath + ", " + CmdParentProcessPath + ", " + CmdSiriusLLMResult + ", " +
            CmdNormalizedCommandLine + ", " + CmdBucketKey + ", " + CmdCanonicalHash;

        internal const string SelectAllCommandLines = "SELECT " + AllColumns + " FROM " + CmdTable;

        /// <summary>
        /// SQLite's LIKE ignores ASCII case, so any action beginning with "allow" in any case
        /// matches.
        /// </summary>
        internal const string SelectAllowCommandLines = "SELECT " + CmdCommandLine + " FROM " + CmdTable + " WHERE " + CmdAction + " LIKE 'Allow%'";

        // {0} table
        internal const string SelectCommandLinesProjection = "SELECT " + PaneCommandLineColumn + ", " + PaneActionColumn + ", " + PaneProcessPathColumn + ", " +
            PaneParentProcessPathColumn + ", " + PaneSiriusLLMResultColumn + " FROM {0}";

        /// <summary>
        /// The action is part of the key, so a rule under another action is kept.
        /// </summary>
        internal const string DeleteCommandLineByExactHashKey = "DELETE FROM " + CmdTable + " WHERE " + CmdCanonicalHash + " = @hashPredicate AND " +
            CmdAction + " = @ancestorAction AND " + CmdProcessPath + " = @ancestorProc AND " + CmdParentProcessPath + " = @ancestorParent";

        internal const string DeleteCommandLineByRawExactKey = "DELETE FROM " + CmdTable + " WHERE " + CmdCommandLine + " = @rawCommandLine AND " +
            CmdAction + " = @ancestorAction AND " + CmdProcessPath + " = @ancestorProc AND " + CmdParentProcessPath + " = @ancestorParent";

        internal const string DeleteAllCommandLines = "DELETE FROM " + CmdTable;

        internal const string CountCommandLines = "SELECT COUNT(*) FROM " + CmdTable;

        // rows whose derived fields are missing, a batch at a time: BackfillCommandLineDerived + size + EndCtlDelim
        internal const string BackfillCommandLineDerived = "SELECT " + CmdCommandLine + ", " + CmdAction + ", " + CmdProcessPath + ", " + CmdParentProcessPath + " FROM " + CmdTable +
            " WHERE " + CmdNormalizedCommandLine + " IS NULL AND TRIM(" + CmdCommandLine + ") <> '' LIMIT ";
        /// <summary>
        /// The batch size must be an integer literal. Appending 500 gives "... LIMIT 500;". A row
        /// leaves the batch only once NormalizedCommandLine is non-NULL, so writing NULL back
        /// selects it again. Blank command lines are never selected and keep NULL derived fields.
        /// </summary>
        internal const string EndCtlDelim = ";";

        /// <summary>
        /// These four columns form the unique index, so at most one row changes.
        /// </summary>
        internal const string UpdateDerivedFieldsByIdentity = "UPDATE " + CmdTable + " SET " + CmdNormalizedCommandLine + " = @newNorm, " + CmdBucketKey + " = @newBucket, " +
            CmdCanonicalHash + " = @newHash WHERE " + CmdCommandLine + " = @wCmd AND " + CmdAction + " = @wAction AND " + CmdProcessPath + " = @wProc AND " + CmdParentProcessPath + " = @wParent";

        // schema upgrade of older files
        internal const string ColumnsCollection = "Columns";
        /// <summary>
        /// Row filters on the Columns schema collection. A row matching both names means the column
        /// already exists.
        /// </summary>
        internal const string ColNormalized = "TABLE_NAME = '" + CmdTable + "' AND COLUMN_NAME = '" + CmdNormalizedCommandLine + "'";
        internal const string ColBucketKey = "TABLE_NAME = '" + CmdTable + "' AND COLUMN_NAME = '" + CmdBucketKey + "'";
        internal const string ColCanonicalHash = "TABLE_NAME = '" + CmdTable + "' AND COLUMN_NAME = '" + CmdCanonicalHash + "'";
        // the hash index came with the hash column
        internal const string ColHashIndex = ColCanonicalHash;
        /// <summary>
        /// Added columns allow NULL, because SQLite cannot add a NOT NULL column without a default.
        /// Old rows read NULL until the backfill fills them.
        /// </summary>
        internal const string AlterAddNormalized = "ALTER TABLE " + CmdTable + " ADD COLUMN " + CmdNormalizedCommandLine + " TEXT";
        internal const string AlterAddBucketKey = "ALTER TABLE " + CmdTable + " ADD COLUMN " + CmdBucketKey + " TEXT";
        internal const string AlterAddCanonicalHash = "ALTER TABLE " + CmdTable + " ADD COLUMN " + CmdCanonicalHash + " TEXT";
        /// <summary>
        /// These index names must match CreateCommandLineTableSql. IF NOT EXISTS then makes them a
        /// no-op on new files.
        /// </summary>
        internal const string CreateHashIndex = "CREATE INDEX IF NOT EXISTS IX_" + CmdTable + "_Hash ON " + CmdTable + " (" + CmdCanonicalHash + ")";
        internal const string CreateHashBucketIndex = "CREATE INDEX IF NOT EXISTS IX_" + CmdTable + "_Bucket ON " + CmdTable + " (" + CmdBucketKey + ")";
        internal const string CreateCommandLineIndex = "CREATE INDEX IF NOT EXISTS IX_" + CmdTable + "_CommandLine ON " + CmdTable + " (" + CmdCommandLine + ")";
    }
}
