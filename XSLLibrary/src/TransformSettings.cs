using System.Collections.Generic;

namespace XSL.Library
{
    /// <summary>
    /// The settings of a transform
    /// </summary>
    public class TransformSettings
    {
        /// <summary>
        /// Compiles the stylesheet with debug information
        /// </summary>
        public bool EnableDebug { get; set; }

        /// <summary>
        /// Prompts for the stylesheet's parameters in a dialog
        /// </summary>
        public bool EnableParamPrompting { get; set; }

        /// <summary>
        /// Shows the parameter dialog on top of all other windows
        /// </summary>
        public bool ShowParamsOnTop { get; set; }

        /// <summary>
        /// Preset xsl:param values by name
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; }
    }
}
