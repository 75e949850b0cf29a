/*
 * Splits or joins two name strings into a CoaName.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public static class CoaHelper
    {
        public static CoaName GetCoaName(string name, string name2)
        {
            // name2 must not be null. A leading '#' keeps the parts apart, removes every '#' and
            // sets the flag: "Bank","#Overdraft" gives "Bank","Overdraft",true, while
            // "Bank","Loans" gives "Bank Loans","",false.
            if (name2.Length > 0 && name2[0] == '#')
            {
                return new CoaName(name, name2.Replace("#", ""), true);
            }

            return new CoaName(name + " " + name2, string.Empty, false);
        }

        public class CoaName
        {
            public CoaName(string name, string name2, bool nameIfNegativeBalance)
            {
                Name = name;
                Name2 = name2;
                NameIfNegativeBalance = nameIfNegativeBalance;
            }

            public string Name { get; }

            public string Name2 { get; }

            public bool NameIfNegativeBalance { get; }
        }
    }
}
