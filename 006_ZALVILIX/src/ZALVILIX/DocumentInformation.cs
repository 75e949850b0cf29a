/*
 * One referred document: its type code or proprietary type, number, related date and reference.
 */
using System;

namespace ZALVILIX
{
    public class DocumentInformation : IDocumentInformation
    {
        public ItemType ItemType { get; set; }
        public DocumentTypeCode DocType { get; set; }
        public string Prtry { get; set; }
        public string Nb { get; set; }
        /// <summary>
        /// Being a non-nullable DateTime, this reads DateTime.MinValue when never set.
        /// </summary>
        public DateTime RltdDt { get; set; }
        public string Ref { get; set; }
    }
}
