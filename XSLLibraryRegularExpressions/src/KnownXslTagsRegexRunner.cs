/*
 * Finds the opening of XSLT elements: '<', an optional '/', the case-sensitive prefix "xsl:", and
 * a name that must be in Names. The name ends at '/', '>' or a class character. FindFirstChar
 * jumps to each '<'. Go checks the rest and captures from '<' up to, but not including, the
 * delimiter.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System;
    using System.Text.RegularExpressions;

    internal class KnownXslTagsRegexRunner : RegexRunner
    {
        internal static readonly string[] Names =
        {
            "apply-imports", "apply-templates", "attribute", "attribute-set", "call-template", "choose",
            "comment", "copy", "copy-of", "decimal-format", "element", "fallback", "for-each", "if",
            "import", "include", "key", "message", "namespace-alias", "number", "otherwise", "output",
            "param", "preserve-space", "processing-instruction", "sort", "strip-space", "stylesheet",
            "template", "text", "transform", "value-of", "variable", "when", "with-param"
        };

        protected override void Go()
        {
            string text = base.runtext;
            int textEnd = base.runtextend;
            int start = base.runtextpos;

            // This steps past the '<' that FindFirstChar left at start.
            int nameStart = start + 1;
            if (nameStart < textEnd && text[nameStart] == '/')
            {
                nameStart++;
            }
            // At least four characters must remain before "xsl:" is compared ordinally.
            if (textEnd - nameStart < 4 || string.CompareOrdinal(text, nameStart, "xsl:", 0, 4) != 0)
            {
                base.runtextpos = start;
                return;
            }
            nameStart += 4;

            int nameEnd = nameStart;
            while (nameEnd < textEnd && text[nameEnd] != '/' && text[nameEnd] != '>'
                && !RegexRunner.CharInClass(text[nameEnd], "\0\0\u0001d"))
            {
                nameEnd++;
            }

            // The whole name must be an exact entry, so "copy-offset" fails even though "copy-of"
            // is listed. A name that runs to the end of input fails too, because it has no
            // delimiter.
            if (nameEnd == textEnd || Array.IndexOf(Names, text.Substring(nameStart, nameEnd - nameStart)) < 0)
            {
                base.runtextpos = start;
                return;
            }

            // The delimiter is not part of the match, and scanning resumes at it.
            this.Capture(0, start, nameEnd);
            base.runtextpos = nameEnd;
        }

        protected override bool FindFirstChar()
        {
            int pos = base.runtextpos;
            string text = base.runtext;
            while (pos < base.runtextend)
            {
                if (text[pos] == '<')
                {
                    base.runtextpos = pos;
                    return true;
                }
                pos++;
            }
            base.runtextpos = pos;
            return false;
        }

        protected override void InitTrackCount()
        {
            base.runtrackcount = 1;
        }
    }
}
