namespace IxtaVik
{
    public class TzNameVersion : TzVersion
    {
        public string Name = string.Empty;
        public int ID;

        public TzNameVersion() : base("0.0.0.0")
        {
        }

        public TzNameVersion(string name, string strVersion) : base(strVersion)
        {
            Name = name;
        }
    }
}
