/*
 * Runs the repeated-word match by hand. FindFirstChar moves runtextpos to the next character in
 * the leading class, and Go tries one match anchored there. Go takes the longest run of that
 * class, then shortens it step by step until a repeat of the run follows and ends on a boundary.
 * On success it records groups 1 and 0 and moves runtextpos past the match.
 */
#pragma warning disable 1591

namespace XSL.Library.RegularExpressions
{
    using System.Text.RegularExpressions;

    internal class DoubleWordRegexRunner : RegexRunner
    {
        protected override void Go()
        {
            string text = base.runtext;
            int textBegin = base.runtextbeg;
            int textEnd = base.runtextend;
            int start = base.runtextpos;

            if (!this.IsBoundary(start, textBegin, textEnd))
            {
                base.runtextpos = start;
                return;
            }

            int wordEnd = start;
            // Greedy, as in the pattern: it takes the longest run from start, and the loop below
            // gives characters back one at a time.
            while (wordEnd < textEnd && RegexRunner.CharInClass(text[wordEnd], "\0\0\n\0\u0002\u0004\u0005\u0003\u0001\u0006\t\u0013\0"))
            {
                wordEnd++;
            }

            // It tries the longest group first, so for "ab ab" at 0 the first candidate has length
            // 2.
            for (int groupEnd = wordEnd; groupEnd > start; groupEnd--)
            {
                int length = groupEnd - start;

                int spaceEnd = groupEnd;
                while (spaceEnd < textEnd && RegexRunner.CharInClass(text[spaceEnd], "\0\0\u0001d"))
                {
                    spaceEnd++;
                }

                // The bound pos > groupEnd requires at least one separator character, so an empty
                // run skips this group length.
                for (int pos = spaceEnd; pos > groupEnd; pos--)
                {
                    if (length > textEnd - pos)
                    {
                        continue;
                    }

                    // The comparison is ordinal, so the repeat must match character for character
                    // with no case folding.
                    if (string.CompareOrdinal(text, start, text, pos, length) != 0)
                    {
                        continue;
                    }

                    int matchEnd = pos + length;
                    if (!this.IsBoundary(matchEnd, textBegin, textEnd))
                    {
                        continue;
                    }

                    // For "the the" at 0, group 1 is [0,3) and group 0 is [0,7).
                    this.Capture(1, start, groupEnd);
                    this.Capture(0, start, matchEnd);
                    base.runtextpos = matchEnd;
                    return;
                }
            }

            base.runtextpos = start;
        }

        protected override bool FindFirstChar()
        {
            int pos = base.runtextpos;
            string text = base.runtext;
            // If the range is empty, this returns false without moving runtextpos.
            int remaining = base.runtextend - pos;
            if (remaining > 0)
            {
                while (true)
                {
                    remaining--;
                    if (RegexRunner.CharInClass(text[pos++], "\0\0\n\0\u0002\u0004\u0005\u0003\u0001\u0006\t\u0013\0"))
                    {
                        break;
                    }
                    if (remaining <= 0)
                    {
                        // When no character qualifies, runtextpos is left at runtextend.
                        base.runtextpos = pos;
                        return false;
                    }
                }
                // This undoes the post-increment, so runtextpos points at the qualifying
                // character.
                pos--;
                base.runtextpos = pos;
                return true;
            }
            return false;
        }

        protected override void InitTrackCount()
        {
            base.runtrackcount = 7;
        }
    }
}
