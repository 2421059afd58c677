// Stand-in for the maker's cloud AI analysis service (not available here).
// It invents no verdict: every request answers "analysis unavailable", the program's own
// -2500 score with AnalysisSuccessful false.
using System.Threading.Tasks;

namespace CalvaVo
{
    /// <summary>
    /// AnalyzeWithModelSelectionAsync reads only publisher, copying it into the result, and returns
    /// a completed task whose result and score both carry Unavailable.
    /// </summary>
    internal static class AnalysisService
    {
        internal const int Unavailable = -2500;

        internal class AnalysisResult
        {
            internal int FinalScore { get; set; }
            internal int Confidence { get; set; }
            internal int RequestTokens { get; set; }
            internal int ResponseTokens { get; set; }
            internal string Verdict { get; set; }
            internal string MalwareType { get; set; }
            internal string MalwareName { get; set; }
            internal string AnalysisReport { get; set; }
            internal string FilePublisher { get; set; }
            internal bool AnalysisSuccessful { get; set; }
        }

        internal static Task<(AnalysisResult, int)> AnalyzeWithModelSelectionAsync(int fileType, string filePath, string fileHash, string commandLine,
            string publisher, long fileSize, string parentProcessPath, int threshold, object options = null, bool background = false)
        {
            AnalysisResult result = new AnalysisResult
            {
                FinalScore = Unavailable,
                FilePublisher = publisher,
                AnalysisSuccessful = false
            };
            return Task.FromResult((result, Unavailable));
        }
    }
}
