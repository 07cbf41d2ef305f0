/*
 * Transforms an XML file with a stylesheet file, prompting for parameters in a topmost dialog, and
 * prints the output. It then prints the stylesheet's matches for the tag, attribute, function and
 * double-word regexes. Finally it reads the output's first line back as the selected text range of
 * an HTML document object. It exits with 1 on missing arguments or a failed transform and with 0
 * after a cancel.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using mshtml;
using XSL.Library;
using XSL.Library.RegularExpressions;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: Example.exe XMLFILE XSLFILE");
            return 1;
        }

        string xsl = File.ReadAllText(args[1]);
        var settings = new TransformSettings { EnableParamPrompting = true, ShowParamsOnTop = true };
        TransformResults results;
        try
        {
            results = TransformUtility.Transform(new FileInfo(args[0]), xsl, settings);
        }
        catch (Exception e)
        {
            // Only the message is printed, and the failure becomes exit code 1.
            Console.WriteLine(e.Message);
            return 1;
        }
        if (results.Cancelled)
        {
            Console.WriteLine("The parameters were cancelled.");
            return 0;
        }
        Console.WriteLine(results.Output);

        PrintMatches("tag", new KnownXslTagsRegex(), xsl);
        foreach (Match match in new AttributeNameValueRegex().Matches(xsl))
        {
            // Group 1 is the attribute name and group 2 its value.
            Console.WriteLine("attribute: {0} = {1}", match.Groups[1].Value, match.Groups[2].Value);
        }
        PrintMatches("function", new KnownXslFunctionsRegex(), xsl);
        PrintMatches("double word", new DoubleWordRegex(), xsl);

        // The newline index becomes a length from offset 0: "ab\ncd" gives 2 and selects "ab".
        // Without a newline the whole output is selected, and a '\r' before the newline stays in
        // the selection.
        int lineEnd = results.Output.IndexOf('\n');
        object domDocument = new HTMLDocumentStub(results.Output, 0, lineEnd < 0 ? results.Output.Length : lineEnd);
        var range = (IHTMLTxtRange)((IHTMLDocument2)domDocument).selection.createRange();
        Console.WriteLine("selection: " + range.text);
        return 0;
    }

    private static void PrintMatches(string kind, Regex regex, string text)
    {
        foreach (Match match in regex.Matches(text))
        {
            Console.WriteLine(kind + ": " + match.Value);
        }
    }
}
