/*
 * Regex base obtains KnownXslTagsRegexRunner instances from this factory whenever it needs one.
 */
using System.Text.RegularExpressions;

namespace XSL.Library.RegularExpressions
{
    internal sealed class KnownXslTagsRegexFactory : RegexRunnerFactory
    {
        protected override RegexRunner CreateInstance()
        {
            return new KnownXslTagsRegexRunner();
        }
    }
}
