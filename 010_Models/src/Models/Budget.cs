/*
 * Carries a budget's id, name and comment; the constructor starts id at -1.
 */
namespace NorteNix.Models
{
    public class Budget
    {

        public Budget()
        {
            id = -1;
        }

        public int id { get; set; }
        public string name { get; set; }
        public string comment { get; set; }
    }
}
