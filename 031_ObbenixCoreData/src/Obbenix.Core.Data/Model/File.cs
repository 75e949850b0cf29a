/*
 * Pairs a string Id with raw byte content; both start null.
 */
namespace Obbenix.Core.Data.Model
{
    public class File
    {
        #region Properties

        public string Id { get; set; }
        public byte[] Content { get; set; }

        #endregion Properties
    }
}
