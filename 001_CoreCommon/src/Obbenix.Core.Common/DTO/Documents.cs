using System;

namespace Obbenix.Core.Common.DTO.Documents
{
    // Ablagen, deren Dokumente noch an das DMS gehen
    public enum DmsStorageType
    {
        TRANSACTIONS,
        REPORTS,
    }

    // Mandant mit Dokumenten, die noch im DMS abzulegen sind
    public class ClientPendingInfo
    {
        public Guid ClientId { get; set; }
        public DmsStorageType[] PendingStorages { get; set; } = new DmsStorageType[0];
    }
}
