/*
 * Holds a named external tool entry with path, working directory and arguments as public fields;
 * the constructor sets name and path, and ToString shows the name.
 */
using System;

namespace IxtaVik {
    public class TzTool {
        public String Name  = "Tool";
        public String Path  = String.Empty;
        public String WDir  = String.Empty;
        public String Args  = String.Empty;

        public TzTool(string name, string path)
        {
            Name = name;
            Path = path;
        }
        public override String ToString()
        {
            return Name;
        }
    }
}
