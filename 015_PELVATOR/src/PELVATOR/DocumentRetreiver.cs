/*
 * Declares two callback signatures: one takes settings plus a file path, the other a
 * row-to-settings dictionary.
 */
using System.Collections.Generic;
using IxtaVik;
using RenvaVex;

namespace PelvaTor
{
    public delegate void DocumentRetreiverOnGetDocument(ISettings fileSettings, string filePath);
    public delegate void DocumentRetreiverOnGetDocuments(Dictionary<TzDataRow, ISettings> dictData);
}
