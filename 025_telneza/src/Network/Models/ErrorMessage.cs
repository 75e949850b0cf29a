/*
 * Holds one error text in the message property and has no other logic.
 */
using System;
using TelneZa.Mapper;

namespace TelneZa.Models
{
    internal class ErrorMessage
    {
        public String message { get; set; }

        public ErrorMessage() { }
    }
}
