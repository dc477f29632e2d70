/*
 * Holds a document's name and raw byte content, as returned by a download.
 */
namespace TelleTix.DocumentEntities
{
    public class Document
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
