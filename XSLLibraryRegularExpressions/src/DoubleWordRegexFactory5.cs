#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    internal class DoubleWordRegexFactory5 : RegexRunnerFactory
    {
        protected override RegexRunner CreateInstance()
        {
            return new DoubleWordRegexRunner5();
        }
    }
}
