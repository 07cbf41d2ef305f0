// A stand-in for the MSHTML document that a WebBrowser hands out as its DomDocument: there is no
// COM and no MSHTML here. It holds a document's text and a selected span, and serves as its own
// selection and text range.
namespace mshtml
{
    public class HTMLDocumentStub : IHTMLDocument2, IHTMLSelectionObject, IHTMLTxtRange
    {
        private int selectionStart;
        private int selectionLength;

        public HTMLDocumentStub(string documentText, int selectionStart, int selectionLength)
        {
            DocumentText = documentText;
            this.selectionStart = selectionStart;
            this.selectionLength = selectionLength;
        }

        public string DocumentText { get; private set; }

        public IHTMLSelectionObject selection
        {
            get { return this; }
        }

        public object createRange()
        {
            return this;
        }

        public string text
        {
            get { return DocumentText.Substring(selectionStart, selectionLength); }
            set
            {
                DocumentText = DocumentText.Remove(selectionStart, selectionLength).Insert(selectionStart, value);
                selectionLength = value.Length;
            }
        }
    }
}
