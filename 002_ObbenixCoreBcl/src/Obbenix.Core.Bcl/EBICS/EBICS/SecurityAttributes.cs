/*
 * Attribute that stores an algorithm name passed in at construction.
 */
using System;

namespace LanviRa.EBICS
{
    public class AlgorithmAttribute : Attribute
    {
        public String Name { get; private set; }

        public AlgorithmAttribute(string name)
        {
            this.Name = name;
        }
    }
}
