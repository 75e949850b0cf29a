namespace DradeRia.Types.DTO
{
    public class ExportHRM2AreaDto
    {
        /// <summary>
        /// Gets or sets the ID value
        /// </summary>
        public string ID { get; set; }

        public int AreaID { get; set; }

        public int CoaID { get; set; }

        /// <summary>
        /// The area name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether the area contains balance or nominal items
        /// </summary>
        public bool BalanceOrNominal { get; set; }

        public bool IsMaster { get; set; }

        /// <summary>
        /// Returns Name, so the DTO displays as its area name; the result is null when Name is
        /// unset.
        /// </summary>
        public override string ToString() => Name;
    }
}
