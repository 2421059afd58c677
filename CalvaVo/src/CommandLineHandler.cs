/*
 * Decides whether a new process's command line matches any of a large set of rules, and returns
 * true on the first rule that fires. CompareCommandLine lowercases the command line and then walks
 * an ordered cascade. It starts with special cases keyed on process path, parent path, signer and
 * command-line shape. Next come the exact, contains and starts-with lists, then a deduper engine
 * built from CurrentData's allow lines, and last a bounded Levenshtein comparison against
 * normalized similarity patterns. The engine and the normalized similarity array are static caches
 * built lazily under separate locks; MarkDedupEngineDirty forces the engine to be rebuilt on its
 * next use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalvaVo
{
    /// <summary>
    /// All members are static, so every cache below is shared by all callers and threads.
    /// </summary>
    internal class CommandLineHandler
    {

        /// <summary>
        /// Built once because CompareCommandLine can run for every new process; it is only tested
        /// against the already lowercased command line, and only after two substring checks have
        /// passed.
        /// </summary>
        private static readonly Regex ipv4PortRegex = new Regex(fq.cqa("", 0), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        // ---- Exact-match­ish containment lists (your existing ones) ----
        private static readonly string[] exactMatchCommandLines = new string[]
        {
            // Command lines added to .Equals() method
                        fq.cqa("", 0),
            fq.cqa("", 6),
            fq.cqa("", 4),
            fq.cqa("", 2),
            fq.cqa("", 6),
            fq.cqa("", 8),
            fq.cqa("", 2),
            fq.cqa("", 5),
            fq.cqa("", 2),
            fq.cqa("", 8),
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 2),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 4),
            fq.cqa("", 2),
            fq.cqa("", 1),
            fq.cqa("", 6),
            fq.cqa("", 8),
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 3),
            fq.cqa("", 2),
            fq.cqa("", 5),
            fq.cqa("", 8),
            fq.cqa("", 6),
            fq.cqa("", 3),
            fq.cqa("", 6),
            fq.cqa("", 6),
            fq.cqa("", 6),
            fq.cqa("", 0),
            fq.cqa("", 0),
            fq.cqa("", 1),
            fq.cqa("", 3),
            fq.cqa("", 2),
            fq.cqa("", 4),
            fq.cqa("", 1),
            fq.cqa("", 4),
            fq.cqa("", 0),
            fq.cqa("", 1),
            fq.cqa("", 8),
            fq.cqa("", 5),
            fq.cqa("", 4),
            fq.cqa("", 5),
            fq.cqa("", 6),
            fq.cqa("", 2),
            fq.cqa("", 0),
            fq.cqa("", 6),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 1),
            fq.cqa("", 0),
            fq.cqa("", 3),
            fq.cqa("", 3),
            fq.cqa("", 3),
            fq.cqa("", 1),
            fq.cqa("", 6),
            fq.cqa("", 7),
            fq.cqa("", 2),
            fq.cqa("", 7),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 2),
            fq.cqa("", 4),
            fq.cqa("", 4),
            fq.cqa("", 1),
            fq.cqa("", 4),
            fq.cqa("", 2),
            fq.cqa("", 8),
            fq.cqa("", 0),
            fq.cqa("", 6),
            fq.cqa("", 5),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 8),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 6),
            fq.cqa("", 8),
            fq.cqa("", 1),
            fq.cqa("", 1),
            fq.cqa("", 8),
            fq.cqa("", 0),
            fq.cqa("", 6),
            fq.cqa("", 8)
        };

        /// <summary>
        /// Each entry is tested with string.Contains, an ordinal substring test, against the
        /// lowercased command line, so an entry holding uppercase letters can never match.
        /// </summary>
        private static readonly string[] containsCommandLines = new string[]
        {
                        // Command lines added to .Contains() method
                        fq.cqa("", 8),
            fq.cqa("", 2),
            fq.cqa("", 4),
            fq.cqa("", 6),
            fq.cqa("", 7),
                        fq.cqa("", 2),
            fq.cqa("", 0),
            fq.cqa("", 0),
            fq.cqa("", 2),
            fq.cqa("", 1),
            fq.cqa("", 2),
                        fq.cqa("", 0),
            fq.cqa("", 5),
            fq.cqa("", 3),
                        fq.cqa("", 7),
            fq.cqa("", 4),
                        fq.cqa("", 7),
            fq.cqa("", 4),
            fq.cqa("", 1),
            fq.cqa("", 6),
            fq.cqa("", 3)
        };

        /// <summary>
        /// Tested with StartsWith against the lowercased command line and also against its
        /// NormalizeLine rewrite, so an entry can match either form.
        /// </summary>
        private static readonly string[] startsWithCommandLines = new string[]
        {
                        // Command lines added to .StartsWith method
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 8),
            fq.cqa("", 1),
            fq.cqa("", 5),
            fq.cqa("", 1),
            fq.cqa("", 8),
            fq.cqa("", 3),
            fq.cqa("", 1),
            fq.cqa("", 5),
            fq.cqa("", 4),
            fq.cqa("", 4),
            fq.cqa("", 4)
        };

        /// <summary>
        /// Never compared as written: GetSimilarityCanonicals normalizes these with the deduper
        /// options, and the results feed the final Levenshtein gate.
        /// </summary>
        private static readonly string[] similarityCommandLines = new string[]
        {

            // Command lines added to the similarity check
            fq.cqa("", 3),
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 8),
            fq.cqa("", 7),
            fq.cqa("", 5),
            fq.cqa("", 5),
            fq.cqa("", 8),
            fq.cqa("", 5),
            fq.cqa("", 4),
            fq.cqa("", 5),
            fq.cqa("", 4)
        };

        // =========================
        // DEDUPER ENGINE (one-time per day switch-on)
        // =========================

        private static volatile CommandLineDeduper.Engine _cmdDedupEngine;

        /// <summary>
        /// Shared by the engine, GetSimilarityCanonicals and the final gate, so patterns and input
        /// are normalized the same way. MinCanonicalLengthForApproximateMatching and MaxEditRatio
        /// hold the same numbers as the literal 14 and 0.2 in that gate, but those literals are not
        /// read from here, so changing one does not change the other.
        /// </summary>
        private static readonly CommandLineDeduper.Options _cmdDedupOptions =
            new CommandLineDeduper.Options
            {
                TokenSimilarityThreshold = 0.85,
                UseLevenshteinAsTieBreaker = true,
                LevenshteinGate = 0.75,
                MaxEditRatio = 0.20,
                MinCanonicalLengthForApproximateMatching = 14,
                NormalizeIPs = true,
                NormalizeUrls = true
            };

        // You can stimulate this from where you refresh local data (e.g., when it becomes a new day).
        // Once called, the engine will rebuild on the next use (even if cached).
        internal static void MarkDedupEngineDirty()
        {
            // Dropping the reference makes the old index unusable at once; setting the flag makes
            // the next EnsureDedupEngineBuilt call rebuild from current data.
            _cmdDedupEngine = null;
            _cmdDedupEngineDirty = true;
        }
        /// <summary>
        /// Starts true so the first EnsureDedupEngineBuilt call builds the engine; volatile because
        /// the fast path reads it outside the lock.
        /// </summary>
        private static volatile bool _cmdDedupEngineDirty = true;

        /// <summary>
        /// Guards only the one-time similarity array, so building that array and rebuilding the
        /// engine never wait on each other.
        /// </summary>
        private static readonly object _cmdDedupArrayLock = new object();
        private static readonly object _cmdDedupBuildLock = new object();

        /// <summary>
        /// Filled once and never cleared, not even by MarkDedupEngineDirty.
        /// </summary>
        private static string[] _similarityCanonicals;
        private static string[] GetSimilarityCanonicals()
        {
            // Fast path without a lock: once the array is published, readers return it directly.
            var existing = _similarityCanonicals;
            if (existing != null) return existing;

            lock (_cmdDedupArrayLock)
            {
                // Checked again inside the lock so two threads racing past the fast path build the
                // array only once.
                if (_similarityCanonicals == null)
                {
                    // Patterns whose canonical form is blank are dropped; the rest use the same
                    // options as the input in the final gate, so both sides compare like for like.
                    _similarityCanonicals = similarityCommandLines
                        .Select(k => CommandLineDeduper.Normalize(k, _cmdDedupOptions).Canonical)
                        .Where(s => !string.IsNullOrWhiteSpace(s))
                        .ToArray();
                }

                return _similarityCanonicals;
            }
        }

        /// <summary>
        /// Double-checked rebuild: a test without the lock, then the same test under the build
        /// lock, so concurrent callers build at most one engine per dirty period.
        /// </summary>
        internal static void EnsureDedupEngineBuilt()
        {
            List<string> deduperRules = null;

            try
            {
                var engine = _cmdDedupEngine;
                // Nothing to do when the engine exists and no rebuild was requested.
                if (!_cmdDedupEngineDirty && engine != null) return;

                lock (_cmdDedupBuildLock)
                {
                    engine = _cmdDedupEngine;
                    // Repeated under the lock because another thread may have finished a build
                    // while this one waited.
                    if (!_cmdDedupEngineDirty && engine != null) return;

                    // Cleared before the rules are fetched; if fetching or indexing throws, the
                    // catch sets it back so the next call retries.
                    _cmdDedupEngineDirty = false;
                    deduperRules = CurrentData.GetAllowCommandLinesOnly();
                    // With no rules the engine stays null and the flag stays false; the fast path
                    // also needs a non-null engine, so every later call re-enters the lock and
                    // reads the rules again until some arrive.
                    if (deduperRules == null || deduperRules.Count == 0)
                    {
                        _cmdDedupEngine = null;
                        return;
                    }

                    // The new index is built in a local and published only when complete, so
                    // readers see null, the old engine or a finished one, never a partial index.
                    var newEngine = new CommandLineDeduper.Engine(_cmdDedupOptions);
                    newEngine.BuildIndex(deduperRules);

                    _cmdDedupEngine = newEngine;
                }
            }
            catch (Exception)
            {
                // fail open: dedupe should never crash detection
                _cmdDedupEngineDirty = true;
            }
        }

        /// <summary>
        /// Returns true as soon as any rule matches the process in VC. It returns false when none
        /// match, when the process or its command line is missing or empty, and when any step
        /// throws. Cheap path and shape checks run first and the list, deduper and similarity
        /// lookups last, so the deduper index is only built or refreshed when earlier checks leave
        /// the answer open.
        /// </summary>
        internal static bool CompareCommandLine(ProcessContainer VC)
        {

            #region MASSIVE STRING VALIDATION

            //We cast our command line too a string just in case an underlracement from String is made invalid.

            try
            {
                string LowerCaseCommandLine;
                // A null VC or a missing new process yields false before anything else is read.
                if (VC?.newProcess == null) return false;
                // Get the full command line
                System.Object RawCommandLine = VC?.newProcess?.CommandLine;
                // The command line object becomes text through ToString; its typed Process and
                // Arguments parts are read separately further down.
                if (RawCommandLine != null)
                {
                    LowerCaseCommandLine = RawCommandLine.ToString();
                }
                else
                {
                    return false;
                }

                // Optional: Convert the 'object' to a 'string' for easier comparison (case-insensitive check is advisable for processes)
                //Changing all comand line too lower case as opposed to former iterration where all comand lines in the white list where populated as uppercase.  This method
                //allows for easier updating of addtional comand lines lists as a result.
                if (!string.IsNullOrEmpty(LowerCaseCommandLine))
                    LowerCaseCommandLine = LowerCaseCommandLine.ToLower();
                else
                    return false;


                #region ALBEDO IMPEMENTS: SHORT COMMAND LINE STATEMENTS

                // IMPORTANT MENTION: if you cut a string too small (as in under 6 before commadn line cut to 8) this will only have a value of 2/6 or 6/8 if matched 

                if (LowerCaseCommandLine.Length < 5)
                {
                    // Any non-empty command line shorter than five characters counts as a match
                    // with no further checks; a four-character line returns true here.
                    return true;
                }


                 // IMPORTANT MENTION: we can never be certain to cut a command line and merely validate its extention:
                 // https://answers.microsoft.com/en-us/microsoftedge/forum/all/wrong-web-apps-and-my-edge-browser/bce46491-528b-4c3f-ba54-e7b1af51401e
                if (LowerCaseCommandLine.Contains(fq.cqa("", 8)))
                {
                    // All four conditions must hold in order: two substrings, then the
                    // IPv4-with-port regex, and only then the parent-path lookup, where
                    // CurrentData.IsWebApp must return exactly 1.
                    if (LowerCaseCommandLine.Contains(fq.cqa("", 4)))
                    {
                        if (ipv4PortRegex.IsMatch(LowerCaseCommandLine))
                        {
                            if (CurrentData.IsWebApp(VC.newProcess.ParentProcessPath) == 1)
                                return true;
                        }
                    }
                }

                // These tests use the raw ProcessPath and ParentProcessPath, not lowercased
                // copies; Equals is ordinal and case-sensitive, so a path differing only in case
                // falls through. A null path throws, and the catch returns false.
                if (VC.newProcess.ProcessPath.StartsWith(fq.cqa("", 3)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 7)))
                    {
                        if (LowerCaseCommandLine.Contains(fq.cqa("", 8)))
                        {
                            return true;
                        }

                    }
                }

                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 1)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 8)) || VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 6)))
                    {
                        // Prefix, suffix and a length of exactly 76 must all hold, so a line with
                        // the same ends but a middle part of another length does not match.
                        if (LowerCaseCommandLine.StartsWith(fq.cqa("", 0)) && LowerCaseCommandLine.EndsWith(fq.cqa("", 3)) && LowerCaseCommandLine.Length == 76)
                        {
                            return true;
                        }
                    }
                }

                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 5)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 4)))
                    {
                        if (LowerCaseCommandLine.StartsWith(fq.cqa("", 8)))
                        {
                            return true;
                        }
                    }
                }

                // The process and parent paths alone decide here; the command line is not read.
                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 0)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 5)))
                    {


                        return true;

                    }
                }

                // The parent is tested by prefix, so any parent path starting with that value
                // qualifies.
                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 2)))
                {
                    if (VC.newProcess.ParentProcessPath.StartsWith(fq.cqa("", 1)))
                    {

                        return true;

                    }
                }

                // Keyed on ProcessName instead of ProcessPath, unlike the neighbouring checks.
                if (VC.newProcess.ProcessName.Equals(fq.cqa("", 7)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 4)) && LowerCaseCommandLine.StartsWith(fq.cqa("", 7)))
                    {
                        return true;

                    }
                }

                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 5)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 4)))
                    {
                        if (LowerCaseCommandLine.StartsWith(fq.cqa("", 5)) || LowerCaseCommandLine.StartsWith(fq.cqa("", 7)))
                        {
                            if (LowerCaseCommandLine.EndsWith(fq.cqa("", 0)))
                            {

                                return true;

                            }
                        }
                    }
                }
                #endregion



                #region ALBEDO II STATEMENTS: 1real general, 2double different arguments, 1other arguemnrts or process combination

                // From here the typed Process and Arguments parts are read through ToString
                // without lowercasing, so these tests are case-sensitive, unlike those on
                // LowerCaseCommandLine.
                if (VC.newProcess.CommandLine.Process.ToString().Equals(fq.cqa("", 5)) || VC.newProcess.CommandLine.Process.ToString().Equals(fq.cqa("", 4)))
                {
                    // Each alternative removes every occurrence of one substring from the
                    // arguments before testing the prefix, so that substring may appear anywhere,
                    // even at the start, without blocking the match.
                    if (VC.newProcess.CommandLine.Arguments.ToString().Replace(fq.cqa("", 2), "").StartsWith(fq.cqa("", 2)) || VC.newProcess.CommandLine.Arguments.ToString().Replace(fq.cqa("", 7), "").StartsWith(fq.cqa("", 6)) || VC.newProcess.CommandLine.Arguments.ToString().Replace(fq.cqa("", 0), "").StartsWith(fq.cqa("", 6)) || VC.newProcess.CommandLine.Arguments.ToString().Replace(fq.cqa("", 4), "").StartsWith(fq.cqa("", 3)))
                    {

                        return true;
                    }

                }

                if (VC.newProcess.CommandLine.Process.ToString().Equals(fq.cqa("", 2)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 1)))
                    {
                        // Matches either the arguments with one substring removed or the untouched
                        // arguments, both against the same value.
                        if (VC.newProcess.CommandLine.Arguments.ToString().Replace(fq.cqa("", 5), "").Equals(fq.cqa("", 8)) || VC.newProcess.CommandLine.Arguments.ToString().Equals(fq.cqa("", 8)))
                        {

                            return true;
                        }
                    }

                }



                if ((VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 8))) && (VC.newProcess.ProcessPath.Equals(fq.cqa("", 0))) && (VC.newProcess.CommandLine.Arguments.Equals(fq.cqa("", 0))))
                {

                    return true;
                }

                #endregion

                #region ALBEDO III STATEMENTS: Forced Double command line validation


                // Both substrings must appear, in any order and at any position.
                if (LowerCaseCommandLine.Contains(fq.cqa("", 8)) && LowerCaseCommandLine.Contains(fq.cqa("", 7)))
                {

                    return true;

                }


                if (LowerCaseCommandLine.StartsWith(fq.cqa("", 5)))
                {
                    if (LowerCaseCommandLine.Contains(fq.cqa("", 1)))
                    {

                        return true;

                    }
                }


                #endregion

                #region ALBEDO IV STATEMENTS: Special condition execptions, reccomend Albedo V as post fuffix


                if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 5)))
                {
                    // SignerName comes from VC itself, not from the process; a null signer throws
                    // and ends the whole check with false.
                    if (VC.SignerName.Contains(fq.cqa("", 2)))
                    {

                        // The expected text is CurrentData.userLocalApplicationData plus a fixed
                        // suffix, so it follows the local user's profile.
                        if (VC.newProcess.CommandLine.Arguments.Contains(CurrentData.userLocalApplicationData + fq.cqa("", 1)))
                        {
                            // Also matches when the arguments contain the process's own path.
                            if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 4)) || VC.newProcess.ProcessPath.Equals(fq.cqa("", 5)) || VC.newProcess.CommandLine.Arguments.Contains(VC.newProcess.ProcessPath))
                            {

                                return true;
                            }

                        }
                    }
                }

                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 0)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 2)))
                    {
                        if (VC.SignerName.Contains(fq.cqa("", 2)))
                        {
                            if (LowerCaseCommandLine.Contains(fq.cqa("", 3)))
                            {

                                return true;

                            }
                        }
                    }
                }

                // The parent and process path pair alone decides; the command line is not read.
                if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 8)))
                {
                    if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 5)) || VC.newProcess.ProcessPath.Equals(fq.cqa("", 6)))
                    {
                        return true;
                    }
                }

                if (VC.newProcess.ParentProcessPath.EndsWith(fq.cqa("", 3)))
                {
                    if (LowerCaseCommandLine.StartsWith(fq.cqa("", 5)))
                    {
                        if (LowerCaseCommandLine.Contains(fq.cqa("", 5)))
                        {

                            return true;

                        }
                    }
                }

                if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 4)))
                {
                    if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 1)))
                    {
                        if (LowerCaseCommandLine.Contains(fq.cqa("", 6)))
                        {

                            return true;
                        }


                    }
                }

                if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 4)))
                {
                    if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 6)))
                    {
                        // A chain of exact comparisons on the whole lowercased command line; the
                        // first equal value short-circuits the rest.
                        if (LowerCaseCommandLine.Equals(fq.cqa("", 3)) || LowerCaseCommandLine.Equals(fq.cqa("", 6)) || LowerCaseCommandLine.Equals(fq.cqa("", 2)) || LowerCaseCommandLine.Equals(fq.cqa("", 1)) || LowerCaseCommandLine.Equals(fq.cqa("", 4)) || LowerCaseCommandLine.Equals(fq.cqa("", 7)) || LowerCaseCommandLine.Equals(fq.cqa("", 5)) || LowerCaseCommandLine.Equals(fq.cqa("", 8)) || LowerCaseCommandLine.Equals(fq.cqa("", 4)) || LowerCaseCommandLine.Equals(fq.cqa("", 4)) || LowerCaseCommandLine.Equals(fq.cqa("", 5)) || LowerCaseCommandLine.Equals(fq.cqa("", 0)) || LowerCaseCommandLine.Equals(fq.cqa("", 4)) || LowerCaseCommandLine.Equals(fq.cqa("", 3)))
                        {
                            return true;
                        }
                    }
                }

                if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 8)))
                {
                    if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 0)))
                    {
                        if (LowerCaseCommandLine.Equals(fq.cqa("", 1)))
                        {

                            return true;

                        }
                    }
                }

                if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 3)))
                {
                    if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 0)))
                    {

                        if (LowerCaseCommandLine.Equals(fq.cqa("", 0)) || LowerCaseCommandLine.Equals(fq.cqa("", 4)))
                        {
                            return true;
                        }
                    }
                }

                if (VC.newProcess.ParentProcessPath.Equals(fq.cqa("", 2)))
                {
                    if (VC.newProcess.ProcessPath.Equals(fq.cqa("", 8)))
                    {
                        if (LowerCaseCommandLine.Equals(fq.cqa("", 3)) || LowerCaseCommandLine.Equals(fq.cqa("", 4)) || LowerCaseCommandLine.Equals(fq.cqa("", 7)))
                        {

                            return true;
                        }
                    }
                }


                // Two CurrentData lookups on the parent path: it must not be a web or vulnerable
                // app and must be a program-files process before the three prefixes are tried.
                if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                {
                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath))
                    {
                        if (LowerCaseCommandLine.StartsWith(fq.cqa("", 4)) || LowerCaseCommandLine.StartsWith(fq.cqa("", 2)) || LowerCaseCommandLine.StartsWith(fq.cqa("", 3)))
                        {

                            return true;
                        }
                    }
                }

                #endregion

                #region ALBEDO V STATEMENTS: BLOCK C:/USERS/ CALLS

                if ((VC.newProcess.ProcessPath.Equals(fq.cqa("", 5))))
                {
                    if ((LowerCaseCommandLine.Contains(fq.cqa("", 7))))
                    {
                        return true;
                    }

                }
                #endregion

                #region ALBEDO VI STATEMENTS: Trim quotation marks for pure command line statements

                                // Start and end are tested independently, so on a line no longer
                                // than twice the value the two may overlap.
                                if (LowerCaseCommandLine.StartsWith(fq.cqa("", 2)) && LowerCaseCommandLine.EndsWith(fq.cqa("", 2)))
                {
                    return true;
                }

                                if (LowerCaseCommandLine.StartsWith(fq.cqa("", 7)) && LowerCaseCommandLine.EndsWith(fq.cqa("", 6)))
                {
                    return true;
                }

                #endregion

                #region OMEGA: FINAL CHECK: AN IN DEPTER CHECK FOR COMAND LINES

                // Scanned linearly with ordinal Equals, one comparison per entry until the first
                // hit.
                foreach (string item in exactMatchCommandLines)
                {
                    if (LowerCaseCommandLine.Equals(item))
                    {
                        return true;

                    }
                }

                foreach (string item in containsCommandLines)
                {
                    if (LowerCaseCommandLine.Contains(item))
                    {
                        return true;

                    }
                }

                foreach (string item in startsWithCommandLines)
                {
                    // NormalizeLine runs again for every entry, so the rewrite is recomputed on
                    // each pass of the loop.
                    if (LowerCaseCommandLine.StartsWith(item) || NormalizeLine(LowerCaseCommandLine).StartsWith(item))
                    {
                        return true;
                    }
                }

                // ✅ Single-token deduper (dedupe)
                EnsureDedupEngineBuilt();
                // Copied to a local so a concurrent MarkDedupEngineDirty that nulls the field
                // cannot cause a null dereference between the check and the call.
                var dedupEngine = _cmdDedupEngine;
                // A null engine, from no rules or a failed build, skips this step; the out detail
                // is discarded and null is passed as the third argument, so only the boolean
                // result counts.
                if (dedupEngine != null &&
                    dedupEngine.IsDuplicate(LowerCaseCommandLine, out var _, null))
                {
                    return true;
                }

                // Final safety net: Levenshtein similarity gate for longer command lines
                if (LowerCaseCommandLine.Length > 14)
                {
                    // The 14-character test above uses the raw lowercased length, not the
                    // canonical length, so a long input may still normalize to something shorter.
                    var canonical = CommandLineDeduper.Normalize(LowerCaseCommandLine, _cmdDedupOptions).Canonical;

                    foreach (string item in GetSimilarityCanonicals())
                    {
                        // A pattern matches when the distance is under 20 percent of the two
                        // lengths' average: for canonicals of 20 and 22 characters the average is
                        // 21, so 3 edits give about 0.143 and match, while 5 edits give about
                        // 0.238 and do not.
                        if (LevenshteinDistance(canonical, item) < 0.2)
                        {
                            return true;
                        }
                    }
                }

                #endregion

                // No rule matched.
                return false;
            }
            catch (Exception)
            {

                // Any exception, such as a null path or a throwing lookup, yields no match instead
                // of a crash.
                return false;
            }
            #endregion

        }


        /// <summary>
        /// Produces the second form tried by the starts-with list; the static Regex.Replace relies
        /// on the framework's regex cache instead of a compiled field.
        /// </summary>
        private static string NormalizeLine(string s)
        {
            return Regex.Replace(s, fq.cqa("", 7), fq.cqa("", 8), RegexOptions.IgnoreCase);
        }



            

        // Small helper: Levenshtein-like similarity as a 0..1 distance (0 = identical, 1 = very different)
        private static double LevenshteinDistance(string a, string b)
        {
            // Null is treated as empty, so null against null scores as identical.
            if (a == null) a = string.Empty;
            if (b == null) b = string.Empty;

            int la = a.Length;
            int lb = b.Length;

            if (la == 0 && lb == 0) return 0.0;
            // One side empty scores the maximum distance, 1.0.
            if (la == 0 || lb == 0) return 1.0;

            // Despite its name, maxLen is the average of the two lengths, and the score divides by
            // it; lengths 10 and 30 give 20.
            double maxLen = (la + lb) / 2.0;
            // Edits are allowed up to 20 percent of that average, rounded up and kept between 1
            // and 80; an average of 21 gives ceil(4.2) = 5, an average of 500 gives 100, clamped
            // to 80.
            int band = (int)Math.Ceiling(maxLen * 0.20);
            if (band < 1) band = 1;
            if (band > 80) band = 80;

            int dist = BoundedLevenshtein(a, b, band);
            // -1 means the distance exceeds the band; it scores 1.0, which never passes the
            // caller's 0.2 threshold.
            if (dist < 0) return 1.0;

            // Even inside the band the ratio can exceed 0.2: with an average of 21 and a band of
            // 5, a distance of 5 gives about 0.238.
            return dist / maxLen;
        }

        /// <summary>
        /// Two-row Levenshtein restricted to a diagonal band of width maxEdits; returns the exact
        /// distance when it is at most maxEdits, otherwise -1.
        /// </summary>
        private static int BoundedLevenshtein(string a, string b, int maxEdits)
        {
            if (a == null) a = string.Empty;
            if (b == null) b = string.Empty;

            int n = a.Length;
            int m = b.Length;

            // A length gap wider than the band already needs more edits than allowed, so lengths
            // 10 and 16 with maxEdits 5 return -1 without filling any row.
            if (Math.Abs(n - m) > maxEdits) return -1;

            // Swapping makes a the shorter string, so each row holds n + 1 cells for the smaller
            // length; edit distance is symmetric, so the result is unchanged.
            if (n > m)
            {
                var tmp = a; a = b; b = tmp;
                n = a.Length; m = b.Length;
            }

            int[] prev = new int[n + 1];
            int[] curr = new int[n + 1];

            // Row zero: reducing the first i characters of a to an empty prefix of b costs i
            // deletions.
            for (int i = 0; i <= n; i++) prev[i] = i;

            for (int j = 1; j <= m; j++)
            {
                char bj = b[j - 1];
                // Column zero of row j costs j insertions.
                curr[0] = j;

                int rowMin = curr[0];

                // Only cells within maxEdits of the diagonal are computed; for j = 10 and maxEdits
                // 3, i runs from 7 to 13, capped at n.
                int iStart = Math.Max(1, j - maxEdits);
                int iEnd = Math.Min(n, j + maxEdits);

                // Cells left of the band get maxEdits + 1, so the next row reads an over-budget
                // value there instead of a stale number from an earlier row.
                for (int k = 1; k < iStart; k++) curr[k] = maxEdits + 1;

                for (int i = iStart; i <= iEnd; i++)
                {
                    // Characters compare ordinally, one UTF-16 unit at a time.
                    int cost = (a[i - 1] == bj) ? 0 : 1;

                    int del = prev[i] + 1;
                    int ins = curr[i - 1] + 1;
                    int sub = prev[i - 1] + cost;

                    int best = del;
                    if (ins < best) best = ins;
                    if (sub < best) best = sub;

                    curr[i] = best;
                    if (best < rowMin) rowMin = best;
                }

                // Cells right of the band get the same over-budget value for the same reason.
                for (int i = iEnd + 1; i <= n; i++) curr[i] = maxEdits + 1;

                // If every cell of this row, column zero included, is over budget, no later row
                // can come back under it, so the search stops early.
                if (rowMin > maxEdits) return -1;

                // Rows swap instead of being reallocated; after the swap prev holds the row just
                // finished.
                var tmp2 = prev; prev = curr; curr = tmp2;
            }

            // The final cell can exceed maxEdits even when each row had a cell inside the band, so
            // it is checked once more.
            int result = prev[n];
            return (result <= maxEdits) ? result : -1;
        }
    }
}
