/*
 * Request body naming the number of the document to delete.
 */
namespace Therefore
{
    public class DeleteDocumentParams
    {
        public int DocNo { get; set; }
    }
}
