/*
 * Wraps a single text value in the msg property.
 */
using System;
using TelneZa.Network;

namespace TelneZa.Models
{
    internal class Message
    {
        public String msg { get; set; }

        public Message() { }
    }
}
