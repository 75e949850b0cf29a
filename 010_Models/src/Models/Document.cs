/*
 * Names a stored file by a string id, a file name and a modification date.
 */
using System;

namespace NorteNix.Models
{
    public class Document
    {
        public string fileName { get; set; }
        public DateTime modifyDate { get; set; }
        public string id { get; set; }
    }
}
