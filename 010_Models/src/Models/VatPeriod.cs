/*
 * Records the start date of a VAT period; the constructor starts id at -1.
 */
namespace NorteNix.Models
{
    using System;

    public class VATPeriod
    {
        public VATPeriod()
        {
            id = -1;
        }

        public int id { get; set; }

        public DateTime dateFrom { get; set; }
    }
}
