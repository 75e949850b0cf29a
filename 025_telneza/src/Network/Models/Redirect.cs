/*
 * Carries a single address string for a redirect.
 */
using System;
using TelneZa.Network;

namespace TelneZa.Models
{
    internal class Redirect
    {
        public String address { get; set; }  

        public Redirect() { }
    }
}
