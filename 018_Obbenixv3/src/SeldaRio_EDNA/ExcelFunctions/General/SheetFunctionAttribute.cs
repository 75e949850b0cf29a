/*
 * Attribute that tags code with a sheet name, set once when applied and read-only afterwards.
 */
using System;

namespace SeldaRio
{
    public class SheetFunctionAttribute : Attribute
    {
        public string SheetName { get; private set; }

        public SheetFunctionAttribute(string sheetName)
        {
            // The name is stored exactly as given, including null or empty strings.
            SheetName = sheetName;
        }
    }

}
