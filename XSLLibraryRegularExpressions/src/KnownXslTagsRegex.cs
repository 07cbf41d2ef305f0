/*
 * Regex matching an opening or closing xsl: tag named in KnownXslTagsRegexRunner.Names, followed
 * by whitespace, '/' or '>' without consuming it.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    public class KnownXslTagsRegex : Regex
    {
        public KnownXslTagsRegex()
        {
            this.pattern = "</?xsl:(?:" + string.Join("|", KnownXslTagsRegexRunner.Names) + ")(?=[\\s/>])";
            this.roptions = RegexOptions.None;
            this.factory = new KnownXslTagsRegexFactory();
            this.capsize = 1;
            this.InitializeReferences();
        }
    }
}
