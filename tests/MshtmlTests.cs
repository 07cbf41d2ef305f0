/*
 * Checks that a document object, reached only through the document, selection and text range
 * interfaces, reads its selected span and then replaces it in the text.
 */
using mshtml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MshtmlTests
{
    [Fact]
    public void SelectedTextIsReadAndReplacedThroughTheInterfaces()
    {
        // Offset 9 with length 5 selects "world" in the markup.
        var stub = new HTMLDocumentStub("<p>Hello world</p>", 9, 5);
        object domDocument = stub;

        var document = (IHTMLDocument2)domDocument;
        var range = (IHTMLTxtRange)document.selection.createRange();
        Assert.Equal("world", range.text);

        range.text = "there";
        Assert.Equal("<p>Hello there</p>", stub.DocumentText);
    }
}
