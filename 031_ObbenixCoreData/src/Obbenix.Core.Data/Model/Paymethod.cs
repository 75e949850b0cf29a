namespace Obbenix.Core.Data.Model
{
    public class Paymethod
    {
        public int PayMethodID { get; set; }
        public int AccountFID { get; set; }

        public Account Account { get; set; }
    }
}
