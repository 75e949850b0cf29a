/*
 * Records a fiscal year's name, a closed flag and two date ranges, dateFrom to dateUntil and
 * docDateFrom to docDateUntil; the constructor starts id at -1.
 */
namespace NorteNix.Models
{
    using System;

    public class FiscalYear
    {

        public FiscalYear()
        {
            id = -1;
        }
        public int id { get; set; }

        public string name { get; set; }

        public DateTime dateFrom { get; set; }

        public DateTime dateUntil { get; set; }

        public DateTime docDateFrom { get; set; }

        public DateTime docDateUntil { get; set; }

        public bool closed { get; set; }

    }
}
