/*
 * Defines two plain records: COAView links an id to a coaFID, and COA adds an isMaster flag; both
 * constructors start their ids at -1.
 */
namespace NorteNix.Models
{
    public class COAView
    {

        public COAView()
        {
            id = -1;
            coaFID = -1;
        }


        public int id { get; set; }

        public string name { get; set; }

        public int coaFID { get; set; }
    }

    public class COA
    {

        public COA()
        {
            id = -1;
        }

        public int id { get; set; }

        public string name { get; set; }

        public bool isMaster { get; set; }
    }
}
