using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace XSL.Library
{
    /// <summary>
    /// A facade class to transform XML with the XSLT v1 spec
    /// </summary>
    public static class TransformUtility
    {
        /// <summary>
        /// Transforms the given XML file with the provided XSL
        /// </summary>
        /// <param name="xmlFile">The file info object of the input XML</param>
        /// <param name="xsl">The input XSL transform definition</param>
        /// <param name="settings">The transform settings</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(FileInfo xmlFile, string xsl, TransformSettings settings)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlFile.FullName);
            // The file is parsed into a full XmlDocument because the parameter dialog takes an
            // XmlDocument alongside the stylesheet.
            return Transform(xmlDoc, new XPathDocument(new StringReader(xsl)), settings);
        }

        /// <summary>
        /// Transforms the given XML file with the provided XSL
        /// </summary>
        /// <param name="xmlFile">The file info object of the input XML</param>
        /// <param name="xsl">The input XSL transform definition</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(FileInfo xmlFile, string xsl)
        {
            return Transform(xmlFile, xsl, new TransformSettings());
        }

        /// <summary>
        /// Transforms the given XML string with the provided XSL
        /// </summary>
        /// <param name="xml">The input XML string</param>
        /// <param name="xsl">The input XSL transform definition</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(string xml, string xsl)
        {
            return Transform(xml, xsl, new TransformSettings());
        }

        /// <summary>
        /// Transforms the given XML string with the provided XSL
        /// </summary>
        /// <param name="xml">The input XML string</param>
        /// <param name="xsl">The input XSL transform definition</param>
        /// <param name="settings">The transform settings</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(string xml, string xsl, TransformSettings settings)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed input before any prompting happens.
            xmlDoc.LoadXml(xml);
            return Transform(xmlDoc, new XPathDocument(new StringReader(xsl)), settings);
        }

        /// <summary>
        /// Transforms the given XML string doc with the provided XSL
        /// </summary>
        /// <param name="xmlDoc">The input XML as a XmlDocument object</param>
        /// <param name="xsl">The input XSL transform definition</param>
        /// <param name="settings">The transform settings</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(XmlDocument xmlDoc, string xsl, TransformSettings settings)
        {
            return Transform(xmlDoc, new XPathDocument(new StringReader(xsl)), settings);
        }

        /// <summary>
        /// Transforms the given XML string doc with the provided XSL
        /// </summary>
        /// <param name="xmlDoc">The input XML as a XmlDocument object</param>
        /// <param name="xsl">The input XSL transform definition</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(XmlDocument xmlDoc, string xsl)
        {
            return Transform(xmlDoc, xsl, new TransformSettings());
        }

        /// <summary>
        /// Transforms the given XML string doc with the provided XSL
        /// </summary>
        /// <param name="xmlDoc">The input XML as a XmlDocument object</param>
        /// <param name="xslDoc">The input XSL transform definition as a XPathDocument</param>
        /// <param name="settings">The transform settings</param>
        /// <returns>A transform results object containing the resulting output</returns>
        public static TransformResults Transform(XmlDocument xmlDoc, XPathDocument xslDoc, TransformSettings settings)
        {
            var result = new TransformResults();
            XsltArgumentList xsltTransformArgs = GetXslTransformArgs(xslDoc, xmlDoc, settings);
            // A null argument list means the user cancelled the parameter dialog; the result then
            // carries no output and the stylesheet is never compiled.
            result.Cancelled = xsltTransformArgs == null;
            if (result.Cancelled) { return result; }
            // EnableDebug is passed to the compiled transform so that stylesheets can be stepped
            // through in a debugger.
            var xslTransform = new XslCompiledTransform(settings.EnableDebug);
            xslTransform.Load(xslDoc);
            var outputStream = new MemoryStream();
            var outputStreamWriter = new StreamWriter(outputStream);
            xslTransform.Transform(xmlDoc, xsltTransformArgs, outputStreamWriter);
            // The bytes are read as UTF-8, which matches the StreamWriter's default encoding.
            // The writer is not flushed before reading, so this relies on the transform having
            // pushed all output into the stream.
            result.Output = Encoding.UTF8.GetString(outputStream.ToArray());
            return result;
        }

        /// <summary>
        /// Returns null only when the user cancels the prompt; otherwise returns a list, possibly
        /// empty.
        /// </summary>
        private static XsltArgumentList GetXslTransformArgs(XPathDocument xslDoc, XmlDocument xmlDoc, TransformSettings settings)
        {
            // Starts empty so that preset parameters still apply when prompting is off or the
            // stylesheet has no parameters.
            var xsltArgumentList = new XsltArgumentList();
            if (settings.EnableParamPrompting)
            {
                using (var prompt = new XSLTemplateParams(xmlDoc, xslDoc))
                {
                    // The dialog is shown only when the stylesheet declares parameters; otherwise
                    // the empty list from above is kept and presets alone apply.
                    if (prompt.TemplateArgCount > 0)
                    {
                        prompt.TopMost = settings.ShowParamsOnTop;
                        prompt.ShowDialog();
                        if (prompt.DialogResult != DialogResult.Cancel)
                        {
                            // Any result other than Cancel, including closing the window another
                            // way, accepts the values entered.
                            xsltArgumentList = prompt.XsltArgs;
                        }
                        else { xsltArgumentList = null; }
                    }
                }
            }
            // Skipped when the dialog was cancelled, so a cancel is not turned back into a run by
            // the presets.
            if (xsltArgumentList != null && settings.Parameters != null && settings.Parameters.Count > 0)
            {
                foreach (KeyValuePair<string, string> param in settings.Parameters)
                {
                    // Preset parameters never overwrite a value already supplied through the
                    // dialog; only names still unset, in the empty namespace, are added.
                    if (xsltArgumentList.GetParam(param.Key, string.Empty) == null)
                    {
                        xsltArgumentList.AddParam(param.Key, string.Empty, param.Value);
                    }
                }
            }
            return xsltArgumentList;
        }
    }
}
