/*
 * Supplies the regex engine with a new KnownXslFunctionsRegexRunner each time it requests a runner
 * instance.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    internal class KnownXslFunctionsRegexFactory : RegexRunnerFactory
    {
        protected override RegexRunner CreateInstance()
        {
            return new KnownXslFunctionsRegexRunner();
        }
    }
}
