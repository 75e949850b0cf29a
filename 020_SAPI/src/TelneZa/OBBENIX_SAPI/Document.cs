/*
 * Plain data holder for a document's file name, modification time and ID string, exposed to COM;
 * it is not backed by a table row.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Document.
    /// </summary>
    [Guid("9ED9C443-8B45-46DF-A39D-9C9E14523F60"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Document : IDocument
    {
        public string FileName { get; set; }
        public DateTime ModifyDate { get; set; }
        public string Id { get; set; }
    }
}
