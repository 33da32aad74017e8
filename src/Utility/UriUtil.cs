/*
 * Joins URL parts and appends a query parameter that changes on every call.
 */
using System;

namespace Sysato.Utility
{
    public class UriUtil
    {
        public static string Combine(string host, string path)
        {
            // One slash is trimmed from each side so that exactly one separator remains. Example:
            // a/ and /b give a/b.
            if (host.EndsWith("/"))
            {
                host = host.Substring(0, host.Length - 1);
            }
            if (path.StartsWith("/"))
            {
                path = path.Substring(1);
            }


            return host + "/" + path;
        }

        public static string AddRandom(string url)
        {
            // The current file time forms the parameter name, so each call produces a distinct
            // query string.
            if (url.IndexOf("?", StringComparison.Ordinal) > 0)
            {
                return $"{url}&t{DateTime.Now.ToFileTime()}=1";
            }
            return $"{url}?t{DateTime.Now.ToFileTime()}=1";
        }
    }
}
