/*
 * Describes a VAT period row exposed to COM, identified by vatPeriodID and starting at DateFrom.
 * clientFID links it to its client when LoginQuery groups periods per client.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F6C1DF1-4983-4A1F-B66D-4DEF25B30EC8")]
    [ComVisible(true)]
    [Map("VATPeriod")]
    public class VATPeriod : TzDataRow<int>, IVATPeriod
    {
        [Map("vatPeriodID")]
        public override int ID
        {
            get => base.ID;
            set => base.ID = value;
        }

        [Map("dateFrom")]
        public DateTime DateFrom { get; set; }

        internal int clientFID { get; set; }

        internal Guid clientGUID { get; set; }

        /// <summary>
        /// Formats the date with the current culture's short date pattern.
        /// </summary>
        public override string ToString() => this.DateFrom.ToShortDateString();
    }
}
