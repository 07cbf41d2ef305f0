/*
 * Builds a regex whose pattern text joins the runner's Names into a whole-word call pattern, while
 * matching itself goes through the runner factory.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    public class KnownXslFunctionsRegex : Regex
    {
        public KnownXslFunctionsRegex()
        {
            this.pattern = "\\b(?:" + string.Join("|", KnownXslFunctionsRegexRunner.Names) + ")\\s*\\(";
            this.roptions = RegexOptions.None;
            this.factory = new KnownXslFunctionsRegexFactory();
            // One capture slot only: the whole match.
            this.capsize = 1;
            this.InitializeReferences();
        }
    }
}
