/*
 * Checks the four regexes on sample inputs. Each match is described by its group values joined
 * with '|' and compared with the expected strings.
 */
using System.Linq;
using System.Text.RegularExpressions;
using XSL.Library.RegularExpressions;
using Xunit;

public class RegularExpressionsTests
{
    [Fact]
    public void KnownXslTagsFindsKnownOpeningAndClosingTags()
    {
        // "<xsl:copy-offset" and "<xsl:foo" are not exact names and fail. The trailing "<xsl:text"
        // fails because input ends before any delimiter.
        AssertMatches(new KnownXslTagsRegex(),
            "<xsl:template match=\"/\"><xsl:copy-of select=\".\"/><xsl:copy-offset/><xsl:foo/><xsl:if\n></xsl:template><xsl:text",
            "<xsl:template", "<xsl:copy-of", "<xsl:if", "</xsl:template");
    }

    [Fact]
    public void AttributeNameValueCapturesQuotedAndUnquotedValues()
    {
        // Quotes are stripped from closed values, and "" gives an empty group. An unclosed quote
        // keeps its opening quote up to "/>". "none=" with no value gives no match.
        AssertMatches(new AttributeNameValueRegex(),
            "<xsl:sort select=\"@a\" order = descending empty=\"\" open=\"x/> none=",
            "select=\"@a\"|select|@a", "order = descending|order|descending", "empty=\"\"|empty|",
            "open=\"x/>|open|\"x/>");
    }

    [Fact]
    public void KnownXslFunctionsFindsCallsOfKnownNames()
    {
        // "name-x", "lastly", "recount" and a bare "string" fail, and "my-not(" yields "not(".
        AssertMatches(new KnownXslFunctionsRegex(),
            "concat(a, count (b)) name-x(c) substring-after('d') lastly(e) string recount(f) my-not(g)",
            "concat(", "count (", "substring-after(", "not(");
    }

    [Fact]
    public void DoubleWordFindsRepeatedWords()
    {
        // A repeat may span a newline, and group 1 holds the repeated word. "the theory" is not a
        // repeat.
        AssertMatches(new DoubleWordRegex(), "this is is it\nit was the theory the the end",
            "is is|is", "it\nit|it", "the the|the");
    }

    // Each match as its groups' values joined by '|'; the interpreter must agree with the runner.
    private static void AssertMatches(Regex regex, string input, params string[] expected)
    {
        Assert.Equal(expected, Describe(regex, input));
        // ToString gives the pattern text, so the second Regex matches through the interpreter
        // alone.
        Assert.Equal(Describe(new Regex(regex.ToString()), input), Describe(regex, input));
    }

    private static string[] Describe(Regex regex, string input)
    {
        return regex.Matches(input).Cast<Match>()
            .Select(m => string.Join("|", m.Groups.Cast<Group>().Select(g => g.Value)))
            .ToArray();
    }
}
