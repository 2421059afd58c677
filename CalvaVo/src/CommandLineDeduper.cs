using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CalvaVo
{
    /// <summary>
    /// In-memory command-line deduplicator for the EDR fate pipeline.
    ///
    /// The known command-lines are normalized once, sorted into buckets and
    /// kept in memory. Incoming events are compared against those buckets
    /// using a multi-stage similarity ladder.
    ///
    /// This class is intentionally free of WinForms / agent dependencies so it
    /// can be unit-tested from a console harness.
    ///
    /// Pipeline (cheapest -> fanciest):
    ///   1. Exact hash of the canonical command-line.
    ///   2. Bucket by basename plus the sorted, deduplicated switch names;
    ///      fall back to the basename-only bucket when the exact bucket is empty.
    ///   3. Token-set similarity (Jaccard over the unique tokens), checked
    ///      against an in-order LCS gate.
    ///   4. Optionally, bounded Levenshtein on the canonical strings as a tie-breaker.
    ///   5. Near-miss logging - never auto-create a fate.
    /// </summary>
    internal static class CommandLineDeduper
    {
        /// <summary>One-shot normalization result. Cheap to copy by reference.</summary>
        internal sealed class Normalized
        {
            public string Original;
            public string Canonical;
            public string BucketKey;
            public string ImageKey;
            public string[] Tokens;
            public string CanonicalHash;
        }

        /// <summary>Tuning knobs. Sensible defaults; tweak from a console harness.</summary>
        internal sealed class Options
        {
            /// <summary>Jaccard threshold above which two command-lines are considered the same entry.</summary>
            public double TokenSimilarityThreshold = 0.85;
            /// <summary>Minimum in-order LCS ratio accepted by automatic token matching.</summary>
            public double OrderedTokenLcsGate = 0.60;
            /// <summary>Above this token count the ordered LCS check is skipped.</summary>
            public int MaxTokensForOrderedLcs = 128;
            /// <summary>Use a Levenshtein tie-breaker downstream of Jaccard.</summary>
            public bool UseLevenshteinAsTieBreaker = true;
            /// <summary>Minimum Jaccard similarity before the Levenshtein tie-breaker is tried.</summary>
            public double LevenshteinGate = 0.75;
            /// <summary>Maximum edit distance as a ratio of the longer canonical length.</summary>
            public double MaxEditRatio = 0.20;
            /// <summary>Hard cap on absolute edit distance, so long command-lines still terminate.</summary>
            public int MaxEditHardCap = 40;
            /// <summary>Normalize IPv4 addresses.</summary>
            public bool NormalizeIPs = true;
            /// <summary>Collapse URL port/scheme variants.</summary>
            public bool NormalizeUrls = true;
            /// <summary>Skip approximate matching for short command-lines.</summary>
            public int MinCanonicalLengthForApproximateMatching = 14;
            /// <summary>Minimum canonical length before token-set majority counts as a definitive match.
            /// Below this threshold, duplicates must pass the Levenshtein tie-breaker.</summary>
            public int MinCanonicalLengthForAutoTokenAccept = 20;
            /// <summary>Cap on the fallback image candidate list for which full pair scanning is acceptable.</summary>
            public int MaxImageBucketFallbackCandidates = 500;
            /// <summary>Cap candidate scans inside a large bucket by token-count proximity.</summary>
            public int MaxCandidatesToScore = 300;
            /// <summary>Near-miss logging: how far below the threshold counts as "near-miss" (for diagnostics).</summary>
            public double NearMissLowerBound = 0.70;
        }

        private static readonly Regex Collapse = new Regex(@"\s+", RegexOptions.Compiled);
        private static readonly Regex BackslashRun = new Regex(@"\\+", RegexOptions.Compiled);
        private static readonly Regex LeadingSlashToBackslash = new Regex(@"^\/", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex TrailingSlash = new Regex(@"\/\/*$", RegexOptions.Compiled);
        private static readonly Regex BackslashSpread = new Regex(@"\\{2,}", RegexOptions.Compiled);
        private static readonly Regex DriveLetter = new Regex(@"^([A-Za-z]):\\?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>PROP="value" → PROP=value.</summary>
        private static readonly Regex MsiProp = new Regex(@"([a-z][a-z0-9_]*)=""([^""]*)""", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex MsiPropUnquoted = new Regex(@"([a-z][a-z0-9_]+)=(\S+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex MsiPropSpacing = new Regex(@"\s*=\s*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex ProtoVariant = new Regex(@"\bhttps?:\/\/([^:@]+)(?::(\d+))?(\/)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex IpV4 = new Regex(@"\b(\d{1,3})\.(\d{1,3})\.(\d{1,3})\.(\d{1,3})\b", RegexOptions.Compiled);
        private static readonly Regex StripQuotes = new Regex(@"(?:""|\(')", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex EnvVar = new Regex(@"%([a-z_]+)(?:%)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex QuotedPath = new Regex(@"""([^""]+)""\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex MsiSwitchBlock = new Regex(@"\s+[/\\-][a-z]:(?=[a-z]\s+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex MsiSwitchToken = new Regex(@"([/\\-][a-z]):", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>Canonicalize a single command-line string. Used by internal index build + query.</summary>
        internal static Normalized Normalize(string commandLine, Options opt = null)
        {
            if (opt == null) opt = new Options();
            if (string.IsNullOrWhiteSpace(commandLine))
                return new Normalized { Original = commandLine, Canonical = string.Empty, BucketKey = string.Empty, ImageKey = string.Empty, Tokens = new string[0], CanonicalHash = string.Empty };

            string s = commandLine.Trim().ToLowerInvariant();

            // Switch alignment: /v: -> /v, /q: -> /q.
            s = s.Replace(@"/v:", "/v").Replace(@"/q:", "/q");

            s = Collapse.Replace(s, " ");

            // Env-var alignment: %windir% -> c:\windows, etc. Kept conservative: only
            // common fixed paths, never to-the-byte exact environment expansions.
            s = ExpandWellKnownEnv(s);

            // MSI property normalization.
            s = StripMsiProps(s);

            // Path quoted-vs-unquoted: mostly whitespace wise.
            s = QuotedPath.Replace(s, "\"$1\" ");
            s = DriveLetter.Replace(s, "$1");
            s = StripQuotes.Replace(s, string.Empty);

            // Slash conversion.
            s = LeadingSlashToBackslash.Replace(s, @"\");
            s = MsiSwitchToken.Replace(s, "$1");
            s = MsiSwitchBlock.Replace(s, " ");
            s = BackslashRun.Replace(s, @"\");
            s = BackslashSpread.Replace(s, @"\");
            s = TrailingSlash.Replace(s, string.Empty);

            if (s.IndexOf("http", StringComparison.OrdinalIgnoreCase) >= 0 || s.IndexOf("\\\\", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                s = EnvVar.Replace(s, "%$1%");
            }

            if (opt.NormalizeUrls && s.IndexOf("http", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                s = ProtoVariant.Replace(s, "$1:$2$3");
            }

            if (opt.NormalizeIPs && s.IndexOf('.') >= 0)
            {
                s = IpV4.Replace(s, "$1.$2.$3.$4");
            }

            s = Collapse.Replace(s, " ").Trim();

            string[] tokens = Tokenize(s);
            string basename = Basename(tokens);
            string[] switches = tokens
                .Where(IsSwitch)
                .Select(NormalizeSwitchKey)
                .Where(k => k.Length > 0)
                .Distinct()
                .OrderBy(k => k, StringComparer.Ordinal)
                .ToArray();
            string bucketKey = basename + '|' + string.Join(" ", switches);

            return new Normalized {
                Original = commandLine,
                Canonical = s,
                BucketKey = bucketKey,
                ImageKey = basename,
                Tokens = tokens,
                CanonicalHash = Sha256Hex(s)
            };
        }

        private static string[] Tokenize(string c)
        {
            if (string.IsNullOrWhiteSpace(c)) return new string[0];
            List<string> buf = new List<string>(32);
            int i = 0;

            while (i < c.Length)
            {
                // skip leading whitespace between tokens
                while (i < c.Length && char.IsWhiteSpace(c[i])) i++;
                if (i >= c.Length) break;

                if (c[i] == '"')
                {
                    i++;
                    int start = i;
                    while (i < c.Length && c[i] != '"') i++;
                    int len = i - start;
                    string inner = len > 0 ? c.Substring(start, len) : string.Empty;
                    if (i < c.Length && c[i] == '"') i++;
                    if (!string.IsNullOrEmpty(inner)) buf.Add(inner);
                    continue;
                }

                int tokStart = i;
                while (i < c.Length && !char.IsWhiteSpace(c[i])) i++;
                int tokLen = i - tokStart;
                if (tokLen <= 0) continue;

                string tok = c.Substring(tokStart, tokLen);
                if (!string.IsNullOrEmpty(tok)) buf.Add(tok);
            }

            return buf.ToArray();
        }

        /// <summary>True when <paramref name="token"/> looks like a command-line switch, e.g. -v or /quiet.</summary>
        private static bool IsSwitch(string token)
        {
            if (string.IsNullOrWhiteSpace(token)) return false;
            string t = token.Trim();
            if (t.Length < 2) return false;
            if (t[0] == '-' || t[0] == '/') // switch token, e.g. -v /quiet
            {
                while (t.Length > 0 && (t[0] == '-' || t[0] == '/')) t = t.Substring(1);
                t = t.Trim().Trim('"', '\'', ',', ';');
                if (t.Length == 0) return false;
                if (!char.IsLetter(t[0])) return false;
                int colon = t.IndexOf(':');
                if (colon < 0) colon = t.IndexOf('=');
                if (colon > 0) t = t.Substring(0, colon);
                t = t.Trim().Trim('"', '\'', ',', ';');
                if (t.Length == 0) return false;
                for (int j = 0; j < t.Length; j++)
                {
                    char ch = t[j];
                    if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '-') return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>Switch name without its leading dashes/slashes and without any :value or =value
        /// part. Empty when the remaining name holds anything but letters, digits, '_' or '-'.</summary>
        private static string NormalizeSwitchKey(string token)
        {
            if (string.IsNullOrEmpty(token)) return string.Empty;
            string t = token.Trim();
            while (t.Length > 0 && (t[0] == '-' || t[0] == '/')) t = t.Substring(1);
            if (t.Length == 0) return string.Empty;
            int colon = t.IndexOf(':');
            if (colon < 0) colon = t.IndexOf('=');
            if (colon > 0) t = t.Substring(0, colon);
            t = t.Trim().Trim('"', '\'', ',', ';');
            if (t.Length == 0) return string.Empty;
            for (int j = 0; j < t.Length; j++)
            {
                char ch = t[j];
                if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '-') return string.Empty;
            }
            return t;
        }

        private static string Basename(string[] tokens)
        {
            if (tokens == null || tokens.Length == 0) return string.Empty;
            string tok = (tokens[0] ?? string.Empty).Trim();
            int slash = tok.LastIndexOf('\\');
            if (slash >= 0 && slash < tok.Length - 1) tok = tok.Substring(slash + 1);
            return tok.TrimEnd('\\');
        }

        private static string ExpandWellKnownEnv(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            string l = s;
            l = l.Replace(@"%windir%\system32", @"c:\windows\system32");
            l = l.Replace(@"%systemroot%\system32", @"c:\windows\system32");
            l = l.Replace(@"%programfiles%\", @"c:\program files\");
            l = l.Replace(@"%programfiles(x86)%\", @"c:\program files (x86)\");
            l = l.Replace(@"%programw6432%\", @"c:\program files\");
            l = l.Replace(@"%windir%\", @"c:\windows\");
            l = l.Replace(@"%systemroot%\", @"c:\windows\");
            return l;
        }

        private static string StripMsiProps(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            // Collapse PROP="value" ⇒ PROP=value and PROP = value ⇒ PROP=value.
            string result = s;
            result = MsiPropUnquoted.Replace(result, "$1=$2");
            result = MsiProp.Replace(result, "$1=$2");
            result = MsiPropSpacing.Replace(result, "=");
            return result;
        }

        private static string Sha256Hex(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] input = Encoding.UTF8.GetBytes(text ?? string.Empty);
                byte[] hash = sha.ComputeHash(input);
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                for (int i = 0; i < hash.Length; i++) sb.Append(hash[i].ToString("x2"));
                return sb.ToString();
            }
        }

        private static double TokenJaccard(string[] a, string[] b)
        {
            if ((a == null || b == null) || (a.Length == 0 && b.Length == 0)) return 1.0;
            if (a.Length == 0 || b.Length == 0) return 0.0;

            HashSet<string> sa = new HashSet<string>(a, StringComparer.Ordinal);
            HashSet<string> sb = new HashSet<string>(b, StringComparer.Ordinal);

            int inter = 0;
            foreach (string s in sa) if (sb.Contains(s)) inter++;

            int union = sa.Count + sb.Count - inter;
            if (union <= 0) return 0.0;
            return (double)inter / union;
        }

        // Ordered-token gate: length of the longest common token subsequence divided by the
        // longer token list. Pairs that share tokens in a different order score low here and
        // fall through to the Levenshtein stage.
        private static double OrderedTokenLcsRatio(string[] a, string[] b)
        {
            if (a == null || b == null) return 0.0;

            int n = a.Length;
            int m = b.Length;

            if (n == 0 && m == 0) return 1.0;
            if (n == 0 || m == 0) return 0.0;

            // Ensure n <= m so the rolling-array DP below uses the smaller dimension.
            if (n > m)
            {
                string[] tmp = a; a = b; b = tmp;
                n = a.Length; m = b.Length;
            }

            // Rolling-array LCS in O(min(n,m)) extra space.
            int[] prev = new int[n + 1];
            int[] curr = new int[n + 1];

            for (int bIndex = 1; bIndex <= m; bIndex++)
            {
                string bToken = b[bIndex - 1];
                for (int aIndex = 1; aIndex <= n; aIndex++)
                {
                    if (a[aIndex - 1] == bToken)
                        curr[aIndex] = prev[aIndex - 1] + 1;
                    else
                        curr[aIndex] = prev[aIndex] >= curr[aIndex - 1] ? prev[aIndex] : curr[aIndex - 1];
                }
                int[] swap = prev;
                prev = curr;
                curr = swap;
            }

            int lcs = prev[n];
            int denominator = Math.Max(a.Length, b.Length);
            return denominator > 0 ? (double)lcs / denominator : 0.0;
        }

        // ── MaxEditDistance + banded Levenshtein ────────────────────
        // Cap the absolute edit-distance at length * MaxEditRatio (bounded by MaxEditHardCap).
        private static int MaxEditDistance(int a, int b, Options o)
        {
            int longer = Math.Max(a, b);
            if (longer <= 0) return 0;
            int cap = (int)Math.Min(Math.Ceiling(longer * o.MaxEditRatio), o.MaxEditHardCap);
            // Very short strings need a small absolute cap so Levenshtein skips quickly.
            if (longer <= 40) cap = Math.Min(cap, 6);
            return cap;
        }

        // Banded Levenshtein implementation. Operates in O(min(m,n)) space.
        // Returns -1 when the edit distance would exceed `maxAllowedEdits`.
        private static int BoundedLevenshtein(string a, string b, int maxAllowedEdits)
        {
            if (a == null) a = string.Empty;
            if (b == null) b = string.Empty;

            int m = a.Length;
            int n = b.Length;

            if (Math.Abs(m - n) > maxAllowedEdits) return -1;
            if (m > n)
            {
                string tmp = a; a = b; b = tmp;
                m = a.Length; n = b.Length;
            }

            int[] prev = new int[m + 1];
            int[] curr = new int[m + 1];

            for (int i = 0; i <= m; i++) prev[i] = i;

            for (int j = 1; j <= n; j++)
            {
                char bj = b[j - 1];
                curr[0] = j;
                int rowMin = curr[0];

                int iStart = Math.Max(1, j - maxAllowedEdits);
                int iEnd = Math.Min(m, j + maxAllowedEdits);

                // Outside the band a value exceeds the cap.
                for (int i = 1; i < iStart; i++) curr[i] = maxAllowedEdits + 1;

                for (int i = iStart; i <= iEnd; i++)
                {
                    int cost = a[i - 1] == bj ? 0 : 1;
                    curr[i] = Math.Min(Math.Min(prev[i] + 1, curr[i - 1] + 1), prev[i - 1] + cost);
                    if (curr[i] < rowMin) rowMin = curr[i];
                }

                for (int i = iEnd + 1; i <= m; i++) curr[i] = maxAllowedEdits + 1;
                if (rowMin > maxAllowedEdits) return -1;
                { int[] swap = prev; prev = curr; curr = swap; }
            }

            int final = prev[m];
            return final > maxAllowedEdits ? -1 : final;
        }

        /// <summary>--------------------------------------------------------
        /// In-memory index that exposes IsDuplicate(cmdLine, ...). Build once at
        /// startup, reuse for every incoming event. Thread-safe for concurrent
        /// reads after BuildIndex completes (single-writer / many-reader is fine;
        /// calling BuildIndex again swaps the index atomically).
        /// --------------------------------------------------------</summary>
        internal sealed class Engine
        {
            private readonly Options opt;
            private Dictionary<string, Normalized> byHash = new Dictionary<string, Normalized>(StringComparer.Ordinal);
            private Dictionary<string, List<Normalized>> byBucketKey = new Dictionary<string, List<Normalized>>(StringComparer.Ordinal);
            private Dictionary<string, List<Normalized>> byImageBucket = new Dictionary<string, List<Normalized>>(StringComparer.Ordinal);

            internal Engine(Options opt = null)
            {
                this.opt = opt ?? new Options();
            }

            internal void BuildIndex(IEnumerable<string> commandLines)
            {
                // Pre-size from the input count when it is known.
                int expected = commandLines is ICollection<string> coll ? coll.Count : 1 << 15;
                var newByHash = new Dictionary<string, Normalized>(expected, StringComparer.Ordinal);
                var newByBucket = new Dictionary<string, List<Normalized>>(expected / 4, StringComparer.Ordinal);
                var newByImage = new Dictionary<string, List<Normalized>>(256, StringComparer.Ordinal);

                if (commandLines != null)
                {
                    foreach (string c in commandLines)
                    {
                        if (string.IsNullOrWhiteSpace(c)) continue;
                        Normalized n = Normalize(c, opt);
                        if (string.IsNullOrEmpty(n.Canonical)) continue;

                        // byHash is the fastest path; first-writer-wins keeps the first Original.
                        if (!newByHash.ContainsKey(n.CanonicalHash))
                            newByHash[n.CanonicalHash] = n;

                        List<Normalized> list;
                        if (!newByBucket.TryGetValue(n.BucketKey, out list))
                        {
                            list = new List<Normalized>(64);
                            newByBucket[n.BucketKey] = list;
                        }
                        list.Add(n);

                        // Second index keyed only by basename. Used as a fallback for
                        // cases where the switch sets differ so the exact bucket is empty.
                        if (!newByImage.TryGetValue(n.ImageKey, out list))
                        {
                            list = new List<Normalized>(128);
                            newByImage[n.ImageKey] = list;
                        }
                        list.Add(n);
                    }
                }

                // Atomic swap so concurrent IsDuplicate calls observe either old-or-new map,
                // never a half-built one.
                System.Threading.Interlocked.Exchange(ref byHash, newByHash);
                System.Threading.Interlocked.Exchange(ref byBucketKey, newByBucket);
                System.Threading.Interlocked.Exchange(ref byImageBucket, newByImage);
            }

            /// <summary>
            /// Returns true when commandLine is a duplicate of some already-indexed entry.
            /// Populates `matched` with the closest stored Normalized for diagnostics.
            /// </summary>
            internal bool IsDuplicate(string commandLine, out Normalized matched, Action<string> nearMissLogger = null)
            {
                matched = null;

                Normalized n = Normalize(commandLine, opt);
                if (string.IsNullOrEmpty(n.Canonical)) return false;

                // Stage 1 — exact hash (cheapest).
                Dictionary<string, Normalized> byHash = this.byHash;
                Dictionary<string, List<Normalized>> byBucket = byBucketKey;
                Dictionary<string, List<Normalized>> byImage = byImageBucket;

                Normalized exact;
                if (byHash.TryGetValue(n.CanonicalHash, out exact)) { matched = exact; return true; }

                if (n.Canonical.Length < opt.MinCanonicalLengthForApproximateMatching) return false;

                // Stage 2 — restrict by exact bucket key first. Falls back to the image-only map
                // when the exact bucket is empty, so we still catch cases where the bucket key
                // differs only in the switch set.
                List<Normalized> candidates;
                bool usedImageFallback = false;
                if (!byBucket.TryGetValue(n.BucketKey, out candidates) || candidates == null || candidates.Count == 0)
                {
                    List<Normalized> altBucket;
                    if (!byImage.TryGetValue(n.ImageKey, out altBucket) || altBucket == null || altBucket.Count == 0) return false;
                    if (altBucket.Count > opt.MaxImageBucketFallbackCandidates) return false;
                    candidates = altBucket;
                    usedImageFallback = true;
                }

                // Large buckets: score only the candidates closest in token count.
                if (candidates.Count > opt.MaxCandidatesToScore)
                {
                    int tokenCount = n.Tokens != null ? n.Tokens.Length : 0;
                    candidates = candidates
                        .OrderBy(cand => Math.Abs((cand.Tokens != null ? cand.Tokens.Length : 0) - tokenCount))
                        .ThenByDescending(cand => cand.Tokens != null ? cand.Tokens.Length : 0)
                        .Take(opt.MaxCandidatesToScore)
                        .ToList();
                }

                double best = 0.0;
                Normalized bestCandidate = null;

                foreach (Normalized c in candidates)
                {
                    double sim = TokenJaccard(n.Tokens, c.Tokens);
                    if (sim > best) { best = sim; bestCandidate = c; }
                }

                if (bestCandidate == null) return false;
                bool matchedByToken = best >= opt.TokenSimilarityThreshold;

                if (matchedByToken)
                {
                    // High token overlap alone isn't enough when the order of shared
                    // tokens differs. Require an ordered LCS sanity check so those
                    // cases fall through to the approximate-Levenshtein stage.
                    if (opt.OrderedTokenLcsGate > 0.0 && n.Canonical.Length >= opt.MinCanonicalLengthForAutoTokenAccept
                        && n.Tokens.Length <= opt.MaxTokensForOrderedLcs
                        && bestCandidate.Tokens.Length <= opt.MaxTokensForOrderedLcs
                        && OrderedTokenLcsRatio(n.Tokens, bestCandidate.Tokens) < opt.OrderedTokenLcsGate)
                    {
                        matchedByToken = false;
                    }
                    if (matchedByToken && n.Canonical.Length >= opt.MinCanonicalLengthForAutoTokenAccept)
                    {
                        matched = bestCandidate;
                        return true;
                    }
                }

                // Stage 4 — optional Levenshtein tie-breaker. Compare the canonical
                // strings directly. Catches copies where a path or size differs but
                // the semantic skeleton matches.
                if (opt.UseLevenshteinAsTieBreaker && best >= opt.LevenshteinGate)
                {
                    int maxEdits = MaxEditDistance(n.Canonical.Length, bestCandidate.Canonical.Length, opt);
                    if (maxEdits > 0)
                    {
                        int editDist = BoundedLevenshtein(n.Canonical, bestCandidate.Canonical, maxEdits);
                        if (editDist >= 0)
                        {
                            matched = bestCandidate;
                            return true;
                        }
                    }
                }

                if (nearMissLogger != null && best >= opt.NearMissLowerBound && best < opt.TokenSimilarityThreshold)
                {
                    nearMissLogger("near-miss | jaccard=" + best.ToString("0.000") + " | " + (usedImageFallback ? "image-bucket" : "exact-bucket") + " | bucket=" + n.BucketKey + " | lhs=" + n.Canonical + " | rhs=" + bestCandidate.Canonical);
                }

                return false;
            }
        }
    }
}
