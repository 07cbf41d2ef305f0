/*
 * Finds calls of known XPath and XSLT function names, where a name starts at a word boundary, is
 * followed by a run of characters in a class, and ends in '('. FindFirstChar moves to the next
 * position whose character is in a start class. Go then tries each name in Names at that position
 * and records the first one followed by '(' as capture 0. Names also builds the pattern text in
 * KnownXslFunctionsRegex, so the interpreted pattern lists the same names.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    internal class KnownXslFunctionsRegexRunner : RegexRunner
    {
        internal static readonly string[] Names =
        {
            "last", "position", "count", "id", "local-name", "namespace-uri", "name", "string", "concat",
            "starts-with", "contains", "substring-before", "substring-after", "substring", "string-length",
            "normalize-space", "translate", "boolean", "not", "true", "false", "lang", "number", "sum",
            "floor", "ceiling", "round", "document", "key", "format-number", "current",
            "unparsed-entity-uri", "generate-id", "system-property", "element-available",
            "function-available"
        };

        protected override void Go()
        {
            string text = base.runtext;
            int textBegin = base.runtextbeg;
            int textEnd = base.runtextend;
            int start = base.runtextpos;

            // Without a boundary there is no match, so "recount(" fails; "my-not(" still yields
            // "not(" because '-' precedes it.
            if (this.IsBoundary(start, textBegin, textEnd))
            {
                // Order is harmless because a name only succeeds when '(' follows. In
                // "string-length(", "string" stops at '-' and the loop goes on to "string-length".
                foreach (string name in Names)
                {
                    // The length test keeps the comparison inside the search window ending at
                    // runtextend.
                    if (name.Length > textEnd - start || string.CompareOrdinal(text, start, name, 0, name.Length) != 0)
                    {
                        continue;
                    }

                    int pos = start + name.Length;
                    // This skips the run of class characters between the name and '(', as in
                    // "count (b)". A prefix such as "last" in "lastly(" stops at 'l' and fails.
                    while (pos < textEnd && RegexRunner.CharInClass(text[pos], "\0\0\u0001d"))
                    {
                        pos++;
                    }

                    if (pos < textEnd && text[pos] == '(')
                    {
                        // The capture runs from the name through '(', and the next scan resumes
                        // after the parenthesis.
                        this.Capture(0, start, pos + 1);
                        base.runtextpos = pos + 1;
                        return;
                    }
                }
            }

            // No capture is recorded, so this position counts as a failed attempt.
            base.runtextpos = start;
        }

        protected override bool FindFirstChar()
        {
            int pos = base.runtextpos;
            string text = base.runtext;
            while (pos < base.runtextend)
            {
                if (RegexRunner.CharInClass(text[pos], "\0\0\n\0\u0002\u0004\u0005\u0003\u0001\u0006\t\u0013\0"))
                {
                    base.runtextpos = pos;
                    return true;
                }
                pos++;
            }
            // Running out of input leaves runtextpos at the end and stops the search.
            base.runtextpos = pos;
            return false;
        }

        protected override void InitTrackCount()
        {
            // Matching never backtracks, so one track slot is enough.
            base.runtrackcount = 1;
        }
    }
}
