/*
 * Declares the COM selection interface, which creates a range over the selected content.
 */
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComImport]
    public interface IHTMLSelectionObject
    {
        /// <summary>
        /// Returned as an untyped IDispatch object; callers must cast it to a range interface such
        /// as IHTMLTxtRange.
        /// </summary>
        [DispId(1001)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object createRange();
    }
}
