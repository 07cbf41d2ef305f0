using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace XSL.Library
{
    /// <summary>
    /// A dialog that asks for the values of a stylesheet's top-level parameters
    /// </summary>
    public class XSLTemplateParams : Form
    {
        private readonly List<TextBox> valueBoxes = new List<TextBox>();

        /// <summary>
        /// Lists a row for each top-level xsl:param of the stylesheet
        /// </summary>
        /// <param name="xmlDoc">The input XML as a XmlDocument object</param>
        /// <param name="xslDoc">The input XSL transform definition as a XPathDocument</param>
        public XSLTemplateParams(XmlDocument xmlDoc, XPathDocument xslDoc)
        {
            XPathNavigator navigator = xslDoc.CreateNavigator();
            var namespaces = new XmlNamespaceManager(navigator.NameTable);
            namespaces.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");
            XPathNodeIterator paramNodes = navigator.Select("/xsl:stylesheet/xsl:param | /xsl:transform/xsl:param", namespaces);
            int top = 12;
            foreach (XPathNavigator paramNode in paramNodes)
            {
                string name = paramNode.GetAttribute("name", string.Empty);
                Controls.Add(new Label { Text = name, Left = 12, Top = top + 3, Width = 150 });
                var valueBox = new TextBox { Tag = name, Left = 170, Top = top, Width = 200 };
                valueBoxes.Add(valueBox);
                Controls.Add(valueBox);
                top += 28;
            }
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 214, Top = top + 8 };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 295, Top = top + 8 };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Text = "XSL Template Parameters";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(382, top + 43);
        }

        /// <summary>
        /// The number of parameters listed
        /// </summary>
        public int TemplateArgCount
        {
            get { return valueBoxes.Count; }
        }

        /// <summary>
        /// The values entered, leaving out the empty boxes so that the stylesheet's defaults apply
        /// </summary>
        public XsltArgumentList XsltArgs
        {
            get
            {
                var xsltArgs = new XsltArgumentList();
                foreach (TextBox valueBox in valueBoxes)
                {
                    if (valueBox.Text.Length > 0)
                    {
                        xsltArgs.AddParam((string)valueBox.Tag, string.Empty, valueBox.Text);
                    }
                }
                return xsltArgs;
            }
        }
    }
}
