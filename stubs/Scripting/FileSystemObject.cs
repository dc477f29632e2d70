// Stand-in for Microsoft's Scripting Runtime (scrrun.dll, ProgID Scripting.FileSystemObject), a
// Windows COM component no registry serves. Only what 064's WriteLog script calls: OpenTextFile
// for writing or appending and WriteLine.
using System.IO;
using System.Text;

namespace Scripting
{
    public enum IOMode
    {
        ForReading = 1,
        ForWriting = 2,
        ForAppending = 8
    }

    public class FileSystemObject
    {
        public TextStream OpenTextFile(string FileName, IOMode IOMode = IOMode.ForReading, bool Create = false)
        {
            if (!File.Exists(FileName) && !Create)
                throw new FileNotFoundException("File not found", FileName);
            if (IOMode == IOMode.ForReading)
                throw new IOException("Bad file mode");
            if (IOMode == IOMode.ForWriting || !File.Exists(FileName))
                File.WriteAllText(FileName, "");
            return new TextStream(FileName);
        }
    }

    /// <summary> A text file opened for writing; each line is on disk once written. </summary>
    public class TextStream
    {
        private readonly string _path;

        internal TextStream(string path)
        {
            _path = path;
        }

        public void WriteLine(string Text = "")
        {
            File.AppendAllText(_path, Text + "\r\n", Encoding.Default);
        }
    }
}
