/*
 * A COM-imported interface identified by its GUID, with no members.
 */
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
    [ComImport]
    public interface IHTMLDocument
    {
    }
}
