/*
 * Holds one document's identity, name, path, raw bytes, title, extension and size as independent
 * settable properties, with Tamaño not derived from Contenido.
 */
using System.IO;


namespace BusinessEntities.TorvaTra
{
    public class DocumentBE
    {
        public string Id { set; get; }
        public string Nombre { set; get; }
        public string Path { set; get; }
        public byte[] Contenido { set; get; }
        public string Titulo { set; get; }
        public string Extension { set; get; }
        public long Tamaño { set; get; }
    }
}
