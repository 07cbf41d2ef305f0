/*
 * Declares the COM text-range interface; its text property reads and writes the range's text as a
 * BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComImport]
    public interface IHTMLTxtRange
    {
        string text
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1004)]
            get;
            // The setter shares dispatch ID 1004 with the getter, so both resolve to the same COM
            // property; the value travels inward only.
            [DispId(1004)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
