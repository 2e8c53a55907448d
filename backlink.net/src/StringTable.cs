/*
 * Stand-in for the table of strings that this library hides from a reader. It decodes nothing:
 * every Get throws, so the classes that read their strings from it (BlsWebHelp, HttpSendData,
 * PostReadCookie, and BlsHtmlHelp through them) do not work.
 */
using System;

namespace backlink.net
{
    internal static class StringTable
    {
        public static string Get(int offset)
        {
            throw new NotSupportedException("hidden string at offset " + offset + " is not decoded");
        }
    }
}
