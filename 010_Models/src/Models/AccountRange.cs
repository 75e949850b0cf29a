namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Kontenbereich eines Kontoauszugs-Filters (AccCodeFrom/AccCodeTo von DradaVel paarweise).
    /// </summary>
    public class AccountRange
    {
        public string codeFrom { get; set; }
        public string codeTo { get; set; }
    }
}
