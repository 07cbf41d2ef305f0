/*
 * Declares a COM-imported document interface that extends IHTMLDocument and adds read access to
 * the current selection.
 */
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [ComImport]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        IHTMLSelectionObject selection
        {
            // Marshalled as an interface pointer, so the runtime wraps the returned COM object as
            // IHTMLSelectionObject.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1017)]
            get;
        }
    }
}
