using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using IxtaVik;

namespace JalraRex.MasterDB
{
    /// <summary>Lizenzdaten der Instanz in der Stammdatenbank (eine Zeile; LicenseDataService)</summary>
    [Table("LicenseData")]
    public class LicenseData : ILicenseData
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public Guid Id { get; set; }

        public byte[] Data { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}
