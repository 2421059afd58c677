/*
 * Picks one stored model outcome for a file or for a command line, and decides whether a process's
 * arguments may serve as its title. The two "best" methods read every stored prediction through
 * SQL and take the first row of each of the Untrusted, Trusted and Other types. They return the
 * first of Untrusted, then Trusted, whose absolute value reaches LLMResultThreshold; failing that,
 * they return the value with the largest absolute size, with ties going to Trusted.
 * GetSiriusCommandLineLLMResult returns one chosen model's value with no ranking. Every method
 * returns 0 or false when nothing fits, and all but GetSiriusCommandLineLLMResult turn any
 * exception into that default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using static System.Net.Mime.MediaTypeNames;

namespace CalvaVo
{
    static partial class CurrentData
    {
        //Untrusted = 0, Trusted = 1, Any/Other = 2
        internal static int GetBestSiriusLLMResult(string tableName, string fileHash, long fileSize)
        {
            // Stays 0 when the predictions hold none of the three types, or when an exception is
            // thrown.
            int result = 0;

            try
            {
                var predictions = SQL.GetAllModelResults(tableName, fileHash, fileSize);

                // No stored rows means no verdict, which is reported as 0.
                if (!predictions.Any()) { return 0; }

                int absConfidence;
                // The threshold is read once, so every check in this call compares against the
                // same value.
                int minThreshold = LLMResultThreshold;
                // Each lookup takes only the first row of its type and ignores later rows of that
                // type. FirstOrDefault yields null when the type is absent, and the null checks
                // below rely on that.
                var untrustedModel = predictions.FirstOrDefault(s => s.Item1 == (int)Sirius.ProcessModelOutcome.Untrusted);
                var trustedModel = predictions.FirstOrDefault(s => s.Item1 == (int)Sirius.ProcessModelOutcome.Trusted);
                var otherModel = predictions.FirstOrDefault(s => s.Item1 == (int)Sirius.ProcessModelOutcome.Other);

                // Untrusted is checked before Trusted, so when both reach the threshold the
                // Untrusted value wins. For example, with a threshold of 70, Untrusted -80 and
                // Trusted 90 return -80.
                if (untrustedModel != null)
                {
                    absConfidence = Math.Abs(untrustedModel.Item2);
                    result = untrustedModel.Item2;

                    if (absConfidence >= minThreshold)
                    {
                        return result;
                    }
                }

                if (trustedModel != null)
                {
                    absConfidence = Math.Abs(trustedModel.Item2);
                    result = trustedModel.Item2;

                    if (absConfidence >= minThreshold)
                    {
                        return result;
                    }
                }

                // The Other value is never held to the threshold. It only takes part in the
                // comparison below.
                if (otherModel != null)
                {
                    absConfidence = Math.Abs(otherModel.Item2);
                    result = otherModel.Item2;
                }
                else
                {
                    //Fall back to the trusted model, then the untrusted one
                    if (trustedModel != null)
                        result = trustedModel.Item2;
                    else if (untrustedModel != null)
                        result = untrustedModel.Item2;

                    // At this point no present row reached the threshold, yet its value is still
                    // returned. If neither Trusted nor Untrusted exists, result is still 0.
                    return result;
                }

                //If all thresholds aren't exceeded
                var results = new List<(int Absconfidence, int Result, int Type)>();

                // Reaching here means Other exists and any Untrusted or Trusted row fell below the
                // threshold, so all present candidates compete on absolute value alone.
                if (untrustedModel != null)
                {
                    results.Add((
                        Absconfidence: Math.Abs(untrustedModel.Item2),
                        Result: untrustedModel.Item2,
                        Type: (int)Sirius.ProcessModelOutcome.Untrusted
                    ));
                }

                if (trustedModel != null)
                {
                    results.Add((
                        Absconfidence: Math.Abs(trustedModel.Item2),
                        Result: trustedModel.Item2,
                        Type: (int)Sirius.ProcessModelOutcome.Trusted
                    ));
                }

                // otherModel cannot be null here, because the null case already returned above.
                results.Add((
                    Absconfidence: Math.Abs(otherModel.Item2),
                    Result: otherModel.Item2,
                    Type: (int)Sirius.ProcessModelOutcome.Other
                ));


                var maxAbsConfidenceValue = results.Max(r => r.Absconfidence);

                // Ties on absolute value are broken in the order Trusted, Untrusted, Other. For
                // example, with a threshold of 70, Untrusted -40, Trusted 55 and Other -55 give a
                // maximum of 55 and return Trusted's 55.
                var topResults = results
                    .Where(r => r.Absconfidence == maxAbsConfidenceValue)
                    .OrderBy(r => r.Type switch
                    {
                        (int)Sirius.ProcessModelOutcome.Trusted => 0,
                        (int)Sirius.ProcessModelOutcome.Untrusted => 1,
                        (int)Sirius.ProcessModelOutcome.Other => 2,
                        _ => 3,
                    })
                    .ToList();

                result = topResults.First().Result;
                Sirius.ProcessModelOutcome type = (Sirius.ProcessModelOutcome)topResults.First().Type;
            }
            catch(Exception e)
            {
                // Any failure while reading or ranking predictions is reported as 0, the same
                // answer as having no data.
                result = 0;
            }

            return result;
        }


        /// <summary>
        /// Returns the value of the first row whose model number matches the model argument, or 0
        /// if none match. There is no try block, so errors from the SQL call reach the caller.
        /// </summary>
        internal static int GetSiriusCommandLineLLMResult(string tableName, string commandLine, int model)
        {
            int result = 0;

            var predictions = SQL.GetAllCommandLineModelResults(tableName, commandLine);

            foreach (var (Model, TrustedCategory) in predictions)
            {
                if (Model == model)
                {
                    result = TrustedCategory;
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Follows GetBestSiriusLLMResult step for step but reads predictions keyed by command line
        /// instead of by file hash and size. The same threshold order, fallback and tie rule
        /// therefore apply.
        /// </summary>
        internal static int GetBestSiriusCommandLineLLMResult(string tableName, string commandLine)
        {
            int result = 0;

            try
            {
                var predictions = SQL.GetAllCommandLineModelResults(tableName, commandLine);

                if (!predictions.Any()) { return 0; }

                var untrustedModel = predictions.FirstOrDefault(p => p.Item1 == (int)Sirius.ProcessModelOutcome.Untrusted);
                var trustedModel = predictions.FirstOrDefault(p => p.Item1 == (int)Sirius.ProcessModelOutcome.Trusted);
                var otherModel = predictions.FirstOrDefault(p => p.Item1 == (int)Sirius.ProcessModelOutcome.Other);

                int absConfidence;
                int minThreshold = LLMResultThreshold;

                // Untrusted is checked first, so it wins whenever it reaches the threshold,
                // whatever the Trusted value is.
                if (untrustedModel != null)
                {
                    absConfidence = Math.Abs(untrustedModel.Item2);
                    result = untrustedModel.Item2;

                    if (absConfidence >= minThreshold)
                    {
                        return result;
                    }
                }

                if (trustedModel != null)
                {
                    absConfidence = Math.Abs(trustedModel.Item2);
                    result = trustedModel.Item2;

                    if (absConfidence >= minThreshold)
                    {
                        return result;
                    }
                }

                // As in the file-based method, Other skips the threshold test. Without an Other
                // row the method returns early below.
                if (otherModel != null)
                {
                    absConfidence = Math.Abs(otherModel.Item2);
                    result = otherModel.Item2;
                }
                else
                {
                    //Fall back to the trusted model, then the untrusted one
                    if (trustedModel != null)
                        result = trustedModel.Item2;
                    else if (untrustedModel != null)
                        result = untrustedModel.Item2;

                    return result;
                }


                // Only rows that exist and fell short of the threshold are added, and Other is
                // always present here.
                var results = new List<(int Absconfidence, int Result, int Type)>();

                if (untrustedModel != null)
                {
                    results.Add((
                        Absconfidence: Math.Abs(untrustedModel.Item2),
                        Result: untrustedModel.Item2,
                        Type: (int)Sirius.ProcessModelOutcome.Untrusted
                    ));
                }

                if (trustedModel != null)
                {
                    results.Add((
                        Absconfidence: Math.Abs(trustedModel.Item2),
                        Result: trustedModel.Item2,
                        Type: (int)Sirius.ProcessModelOutcome.Trusted
                    ));
                }

                results.Add((
                    Absconfidence: Math.Abs(otherModel.Item2),
                    Result: otherModel.Item2,
                    Type: (int)Sirius.ProcessModelOutcome.Other
                ));


                var maxAbsConfidenceValue = results.Max(r => r.Absconfidence);

                var topResults = results
                    .Where(r => r.Absconfidence == maxAbsConfidenceValue)
                    .OrderBy(r => r.Type switch
                    {
                        (int)Sirius.ProcessModelOutcome.Trusted => 0,
                        (int)Sirius.ProcessModelOutcome.Untrusted => 1,
                        (int)Sirius.ProcessModelOutcome.Other => 2,
                        _ => 3,
                    })
                    .ToList();

                result = topResults.First().Result;
                Sirius.ProcessModelOutcome type = (Sirius.ProcessModelOutcome)topResults.First().Type;
            }
            catch (Exception e)
            {
                // Exceptions from the SQL call or the ranking collapse to 0.
                result = 0;
            }

            return result;
        }








        //Checks if an argument is eligible to use as a title
        internal static bool ShouldUseArgumentAsTitle(ProcessItem newProcess)
        {
            string fullCommandLine;
            string argumentPath;
            try
            {
                // An empty or whitespace-only argument string rules the argument out. Any
                // exception while reading the command line ends in the catch and returns false.
                bool isNotEmpty = !string.IsNullOrWhiteSpace(newProcess.CommandLine.Arguments);

                if (!isNotEmpty)
                    return false;


                //Store full command line in fullCommandLine
                fullCommandLine = newProcess.CommandLine.ToString().Trim('\"');

                //Store command line arguments in argumentPath
                argumentPath = newProcess.CommandLine.Arguments.Trim('\"');

                // Trim('"') removes quote marks only at the two ends of each string. The result is
                // true only when the whole command line is not just the process path, compared
                // case-insensitively, and the argument names an existing file. File.Exists returns
                // false instead of throwing for bad paths and resolves a relative argument against
                // the current working directory.
                return !string.Equals(fullCommandLine, newProcess.ProcessPath, StringComparison.OrdinalIgnoreCase) && File.Exists(argumentPath);
            }
            catch
            {
                // Any unexpected failure means the argument is not used as a title.
                return false;
            }
        }

    }
}
