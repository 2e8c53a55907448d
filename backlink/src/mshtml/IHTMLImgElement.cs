/*
 * Declares a COM interop interface for an HTML image element; its only member is a read-only href,
 * bound by dispatch id 2016.
 */
using System;
using System.Runtime.InteropServices;


namespace mshtml
{
    [ComImport, Guid("3050F240-98B5-11CF-BB82-00AA00BDCE0B"),TypeIdentifier]
    public interface IHTMLImgElement
    {
        string href
        {
            [DispId(2016)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}     
