namespace XSL.Library
{
    /// <summary>
    /// The outcome of a transform
    /// </summary>
    public class TransformResults
    {
        /// <summary>
        /// The output of the transform
        /// </summary>
        public string Output { get; set; }

        /// <summary>
        /// True when the parameter dialog was cancelled, so there is no output
        /// </summary>
        public bool Cancelled { get; set; }
    }
}
