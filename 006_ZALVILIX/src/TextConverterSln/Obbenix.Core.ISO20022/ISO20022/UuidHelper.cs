/*
 * Produces a new random GUID via Guid.NewGuid, either as a Guid or as its default lowercase,
 * hyphenated string.
 */
using System;

namespace Obbenix.Core.ISO20022.ISO20022
{
    public static class UuidHelper
    {
        public static Guid Generate()
        {
            return Guid.NewGuid();
        }

        public static string GenerateString()
        {
            return Generate().ToString();
        }
    }
}
