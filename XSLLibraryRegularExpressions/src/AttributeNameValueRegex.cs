/*
 * Matches a name = value pair, where the value is either double-quoted or a run of non-whitespace
 * characters, and puts the name in group 1 and the value in group 2. AttributeNameValueRegex gives
 * the Regex base its pattern text and factory. The base asks AttributeNameValueRegexFactory for an
 * AttributeNameValueRegexRunner to do the matching. In the runner, FindFirstChar skips ahead to a
 * character that can start a name. Go then walks a state machine over the pattern, pushing undo
 * records onto runtrack and capture starts onto runstack. When a step fails, it pops those records
 * to give back characters, switch to the unquoted branch, or give up at that start.
 */
using System.Text.RegularExpressions;

namespace XSL.Library.RegularExpressions
{
    #region AttributeNameValueRegex

    public class AttributeNameValueRegex : Regex
    {
        public AttributeNameValueRegex()
        {
            // Matching follows Go in the runner rather than this text, so this text and Go must be
            // changed together to stay in step.
            this.pattern = "(?<1>\\w+)\\s*=\\s*(?:\"(?<2>[^\"]*)\"|(?<2>\\S+))";
            this.roptions = RegexOptions.None;
            this.factory = new AttributeNameValueRegexFactory();
            // There are three capture slots: group 0 for the whole match, plus groups 1 and 2.
            // Both value alternatives write to slot 2, and backtracking undoes the quoted capture
            // before the unquoted one is tried.
            this.capsize = 3;
            // This call comes last so that the base sets itself up from the fields assigned above.
            this.InitializeReferences();
        }
    }
    #endregion

    #region AttributeNameValueRegexRunner

    /// <summary>
    /// Go keeps the text position in pos and the next part of the pattern to try in step. Numeric
    /// codes on runtrack say how each record is undone.
    /// </summary>
    internal sealed class AttributeNameValueRegexRunner : RegexRunner
    {
        /// <summary>
        /// These are the step values for Go. Backtrack has no case of its own, so it falls to the
        /// default branch, which pops the next undo record.
        /// </summary>
        private const int MatchName = 0;
        private const int AfterName = 1;
        private const int AfterFirstSpace = 2;
        private const int AfterSecondSpace = 3;
        private const int AfterQuotedValue = 4;
        private const int UnquotedValue = 5;
        private const int AfterUnquotedValue = 6;
        private const int Finish = 7;
        private const int Backtrack = 8;

        protected override void Go()
        {
            string text = runtext;
            int end = runtextend;
            int pos = runtextpos;
            int[] track = runtrack;
            int trackPos = runtrackpos;
            int[] stack = runstack;
            int stackPos = runstackpos;
            int available;
            int count;
            int start;
            int step = MatchName;

            // These are the seed records. Code 0 with the start position sits at the bottom of the
            // track, and reaching it ends the attempt. The two stack pushes hold the starts of
            // group 0 and group 1, and each is paired with a code 1 record that drops it on the
            // way back.
            track[--trackPos] = pos;
            track[--trackPos] = 0;
            stack[--stackPos] = pos;
            track[--trackPos] = 1;
            stack[--stackPos] = pos;
            track[--trackPos] = 1;

            while (true)
            {
                switch (step)
                {
                    case MatchName:
                        // The name needs at least one character of its class. The rest are taken
                        // greedily and recorded under code 2, so they can be given back one at a
                        // time.
                        if (pos >= end || !RegexRunner.CharInClass(text[pos], "\0\0\n\0\u0002\u0004\u0005\u0003\u0001\u0006\t\u0013\0"))
                        {
                            step = Backtrack;
                            break;
                        }
                        pos++;
                        pos = MatchGreedy(text, pos, end, "\0\0\n\0\u0002\u0004\u0005\u0003\u0001\u0006\t\u0013\0", track, ref trackPos, 2);
                        step = AfterName;
                        break;

                    case AfterName:
                        // This pops the group 1 start pushed at the outset. The code 3 record lets
                        // backtracking put that start back and undo the capture.
                        start = stack[stackPos++];
                        Capture(1, start, pos);
                        track[--trackPos] = start;
                        track[--trackPos] = 3;
                        pos = MatchGreedy(text, pos, end, "\0\0\u0001d", track, ref trackPos, 4);
                        step = AfterFirstSpace;
                        break;

                    case AfterFirstSpace:
                        if (pos >= end || text[pos++] != '=')
                        {
                            step = Backtrack;
                            break;
                        }
                        pos = MatchGreedy(text, pos, end, "\0\0\u0001d", track, ref trackPos, 5);
                        step = AfterSecondSpace;
                        break;

                    case AfterSecondSpace:
                        // The position before the quote is saved under code 6, so if the quoted
                        // branch fails, backtracking resumes here on the unquoted branch.
                        track[--trackPos] = pos;
                        track[--trackPos] = 6;
                        if (pos >= end || text[pos++] != '"')
                        {
                            step = Backtrack;
                            break;
                        }
                        stack[--stackPos] = pos;
                        track[--trackPos] = 1;
                        // This scans [^"]* up to the next double quote or the end of text, in the
                        // same way as MatchGreedy, under code 7. For example, with 5 characters
                        // left and the quote third, count ends at 3 and two characters are
                        // recorded for give-back.
                        available = end - pos;
                        count = available + 1;
                        while (--count > 0)
                        {
                            if (text[pos++] == '"')
                            {
                                pos--;
                                break;
                            }
                        }
                        if (available > count)
                        {
                            track[--trackPos] = available - count - 1;
                            track[--trackPos] = pos - 1;
                            track[--trackPos] = 7;
                        }
                        step = AfterQuotedValue;
                        break;

                    case AfterQuotedValue:
                        // Group 2 is captured before the closing quote is checked. If the quote is
                        // missing, backtracking removes the capture through the code 3 record.
                        start = stack[stackPos++];
                        Capture(2, start, pos);
                        track[--trackPos] = start;
                        track[--trackPos] = 3;
                        if (pos >= end || text[pos++] != '"')
                        {
                            step = Backtrack;
                            break;
                        }
                        step = Finish;
                        break;

                    case UnquotedValue:
                        // The unquoted branch pushes its own group 2 start. It then needs at least
                        // one character of the value class and takes the rest greedily under code
                        // 8.
                        stack[--stackPos] = pos;
                        track[--trackPos] = 1;
                        if (pos >= end || !RegexRunner.CharInClass(text[pos], "\u0001\0\u0001d"))
                        {
                            step = Backtrack;
                            break;
                        }
                        pos++;
                        pos = MatchGreedy(text, pos, end, "\u0001\0\u0001d", track, ref trackPos, 8);
                        step = AfterUnquotedValue;
                        break;

                    case AfterUnquotedValue:
                        start = stack[stackPos++];
                        Capture(2, start, pos);
                        track[--trackPos] = start;
                        track[--trackPos] = 3;
                        step = Finish;
                        break;

                    case Finish:
                        // Capturing group 0 marks the attempt as a match, and runtextpos is left
                        // at the match's end.
                        start = stack[stackPos++];
                        Capture(0, start, pos);
                        track[--trackPos] = start;
                        track[--trackPos] = 3;
                        runtextpos = pos;
                        return;

                    default:
                        // Locals are flushed so that EnsureStorage can grow the arrays. They are
                        // then reloaded, because runtrack and runstack may have been replaced.
                        runtrackpos = trackPos;
                        runstackpos = stackPos;
                        EnsureStorage();
                        trackPos = runtrackpos;
                        stackPos = runstackpos;
                        track = runtrack;
                        stack = runstack;
                        // Codes 1 and 3 leave step at Backtrack, so popping continues until a code
                        // resumes a step or the bottom code 0 is reached.
                        switch (track[trackPos++])
                        {
                            case 1:
                                stackPos++;
                                break;
                            case 2:
                                pos = GiveBackOne(track, ref trackPos, 2);
                                step = AfterName;
                                break;
                            case 3:
                                // The popped start goes back on the stack for the step that will
                                // run again, and the latest capture is removed.
                                stack[--stackPos] = track[trackPos++];
                                Uncapture();
                                break;
                            case 4:
                                pos = GiveBackOne(track, ref trackPos, 4);
                                step = AfterFirstSpace;
                                break;
                            case 5:
                                pos = GiveBackOne(track, ref trackPos, 5);
                                step = AfterSecondSpace;
                                break;
                            case 6:
                                // This restores the position saved before the opening quote and
                                // tries the unquoted alternative.
                                pos = track[trackPos++];
                                step = UnquotedValue;
                                break;
                            case 7:
                                pos = GiveBackOne(track, ref trackPos, 7);
                                step = AfterQuotedValue;
                                break;
                            case 8:
                                pos = GiveBackOne(track, ref trackPos, 8);
                                step = AfterUnquotedValue;
                                break;
                            default:
                                // Code 0 is the seed record. Returning without a group 0 capture
                                // makes the attempt at this start fail.
                                pos = track[trackPos++];
                                runtextpos = pos;
                                return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Consumes characters of charClass from pos. If at least one was taken, it pushes the
        /// give-backs left, the position after one give-back, and code. For example, from start s
        /// with 5 characters left and 2 matching, count ends at 3 and it pushes 1, s + 1 and code.
        /// </summary>
        private static int MatchGreedy(string text, int pos, int end, string charClass, int[] track, ref int trackPos, int code)
        {
            int available = end - pos;
            int count = available + 1;
            while (--count > 0)
            {
                if (!RegexRunner.CharInClass(text[pos++], charClass))
                {
                    pos--;
                    break;
                }
            }
            if (available > count)
            {
                track[--trackPos] = available - count - 1;
                track[--trackPos] = pos - 1;
                track[--trackPos] = code;
            }
            return pos;
        }

        /// <summary>
        /// Pops a MatchGreedy record and returns its position, re-pushing a record one shorter
        /// while give-backs remain. With record (s + 1, 1), it returns s + 1 and pushes (s, 0); the
        /// next call returns s and pushes nothing.
        /// </summary>
        private static int GiveBackOne(int[] track, ref int trackPos, int code)
        {
            int pos = track[trackPos++];
            int count = track[trackPos++];
            if (count > 0)
            {
                track[--trackPos] = count - 1;
                track[--trackPos] = pos - 1;
                track[--trackPos] = code;
            }
            return pos;
        }

        /// <summary>
        /// Moves runtextpos to the first character that can start a name and returns true. If no
        /// such character is found, runtextpos ends at runtextend and it returns false.
        /// </summary>
        protected override bool FindFirstChar()
        {
            int pos = runtextpos;
            string text = runtext;
            int remaining = runtextend - pos;

            if (remaining > 0)
            {
                bool found = false;
                while (remaining > 0)
                {
                    remaining--;
                    if (RegexRunner.CharInClass(text[pos++], "\0\0\n\0\u0002\u0004\u0005\u0003\u0001\u0006\t\u0013\0"))
                    {
                        pos--;
                        found = true;
                        break;
                    }
                }
                runtextpos = pos;
                return found;
            }
            return false;
        }

        protected override void InitTrackCount()
        {
            // The base runner uses this figure when it allocates runtrack and runstack, and
            // EnsureStorage in Go grows them later if needed.
            runtrackcount = 16;
        }
    }
    #endregion

    #region AttributeNameValueRegexFactory
    /// <summary>
    /// Gives the Regex base a new runner each time it asks for one.
    /// </summary>
    internal sealed class AttributeNameValueRegexFactory : RegexRunnerFactory
    {
        protected override RegexRunner CreateInstance()
        {
            return new AttributeNameValueRegexRunner();
        }
    } 
    #endregion
}
