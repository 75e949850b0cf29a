namespace Obbenix.Core.Data.Model
{
    public class Party
    {
        public int PartyID { get; set; }
        public int PartyNum { get; set; }
        public string FreePartyNum { get; set; }
        public string NormalName { get; set; }
    }
}
