/*
 * Runs the transform with a text-output stylesheet that prints the document text and the two
 * parameters, joined by colons. The tests cover presets, dialog answers, cancelling, and malformed
 * XML. Dialog tests answer the parameter dialog from a timer that finds it among the open forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using XSL.Library;
using Xunit;

public class TransformUtilityTests
{
    /// <summary>
    /// Each param has a quoted default, so an unset parameter prints "first default" or "second
    /// default".
    /// </summary>
    private const string Xsl =
        "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
        "<xsl:output method='text'/>" +
        "<xsl:param name='first' select='\"first default\"'/>" +
        "<xsl:param name='second' select='\"second default\"'/>" +
        "<xsl:template match='/'><xsl:value-of select='concat(/doc, \":\", $first, \":\", $second)'/></xsl:template>" +
        "</xsl:stylesheet>";

    [Fact]
    public void TransformsAFileWithPresetParameters()
    {
        string xmlPath = Path.GetTempFileName();
        File.WriteAllText(xmlPath, "<doc>hello</doc>");
        // Only "first" is preset, so the output ends with "second default".
        var settings = new TransformSettings { Parameters = new Dictionary<string, string> { { "first", "preset" } } };

        TransformResults results = TransformUtility.Transform(new FileInfo(xmlPath), Xsl, settings);

        File.Delete(xmlPath);
        Assert.False(results.Cancelled);
        Assert.Equal("hello:preset:second default", results.Output);
    }

    [Fact]
    public void DialogOkRunsWithEnteredValuesOverPresets()
    {
        bool topMost = false;
        var settings = new TransformSettings
        {
            EnableParamPrompting = true,
            ShowParamsOnTop = true,
            Parameters = new Dictionary<string, string> { { "first", "preset" } }
        };

        TransformResults results = TransformWithDialog("<doc>hello</doc>", settings, dialog =>
        {
            // TopMost is read while the dialog is still open.
            topMost = dialog.TopMost;
            // The first text box belongs to "first", since rows follow the stylesheet's param
            // order. The typed value wins over the preset "preset".
            dialog.Controls.OfType<TextBox>().First().Text = "typed";
            ((Button)dialog.AcceptButton).PerformClick();
        });

        Assert.True(topMost);
        Assert.Equal("hello:typed:second default", results.Output);
    }

    [Fact]
    public void DialogCancelGivesNoOutputDespitePresets()
    {
        var settings = new TransformSettings
        {
            EnableParamPrompting = true,
            Parameters = new Dictionary<string, string> { { "first", "preset" } }
        };

        TransformResults results = TransformWithDialog("<doc>hello</doc>", settings,
            dialog => ((Button)dialog.CancelButton).PerformClick());

        // A cancel gives no output even though a preset was supplied.
        Assert.True(results.Cancelled);
        Assert.Null(results.Output);
    }

    [Fact]
    public void MalformedXmlThrowsBeforeAnyDialog()
    {
        bool dialogOpened = false;
        var settings = new TransformSettings { EnableParamPrompting = true };

        // The unclosed "<doc>" must throw XmlException, and the flag shows the timer never found a
        // dialog.
        Assert.Throws<XmlException>(() => TransformWithDialog("<doc>", settings, dialog =>
        {
            dialogOpened = true;
            ((Button)dialog.CancelButton).PerformClick();
        }));

        Assert.False(dialogOpened);
    }

    private static TransformResults TransformWithDialog(string xml, TransformSettings settings, Action<XSLTemplateParams> answer)
    {
        // Timer resolves to the Windows Forms timer, so ticks run on the UI thread through its
        // message loop and poll every 200 ms.
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (sender, e) =>
            {
                // Searching all open forms depends on tests not running in parallel, which the
                // assembly attribute in MshtmlTests turns off.
                XSLTemplateParams dialog = Application.OpenForms.OfType<XSLTemplateParams>().FirstOrDefault();
                if (dialog != null)
                {
                    // The timer stops before answering, so each dialog is answered once.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
            // The using block disposes the timer when Transform returns or throws.
            return TransformUtility.Transform(xml, Xsl, settings);
        }
    }
}
