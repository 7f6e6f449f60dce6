/*
 * Turns a dictionary into a query string by prefixing the first pair with ? and later ones with &
 * and escaping keys and values, so {a: "x y", b: "1"} gives ?a=x%20y&b=1; an empty dictionary
 * gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lantaria
{
    public static class LantariaLibraryExtension
    {
        public static string ToQueryString(this Dictionary<string, string> nvc)
        {
            StringBuilder queryString = new StringBuilder();
            bool first = true;

            foreach (var pair in nvc)
            {
                if (first)
                {
                    queryString.Append("?");
                } else
                {
                    queryString.Append("&");
                }
                // A null key or value makes EscapeDataString throw ArgumentNullException.
                queryString.AppendFormat("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value));
                first = false;
            }

            return queryString.ToString();
        }
    }
}
