/*
 * Builds a Regex whose base fields are set directly: a repeated-word pattern, a hand-written
 * runner factory, and two capture slots.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    public class DoubleWordRegex : Regex
    {
        public DoubleWordRegex()
        {
            this.pattern = "\\b(\\w+)\\s+\\1\\b";
            this.roptions = RegexOptions.None;
            this.factory = new DoubleWordRegexFactory();
            this.capsize = 2;
            this.InitializeReferences();
        }
    }
}
