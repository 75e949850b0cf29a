/*
 * Returns a copy of a Uri with only its port replaced; the input Uri stays unchanged.
 */
using System;

namespace TelbeNix
{
    public static class UriExtensions
    {
        public static Uri SetPort(this Uri uri, int newPort)
        {
            UriBuilder builder = new UriBuilder(uri)
            {
                Port = newPort
            };

            return builder.Uri;
        }
    }
}
