/*
 * Pairs a language name with a version string as two plain properties.
 */
using System;
using TelneZa.Network;

namespace TelneZa.Models
{
    internal class LocLanguage
    {
        public String name { get; set; }

        public String version { get; set; }

        public LocLanguage() { }
    }
}
