using System.IO;
using System.Text;

namespace Fentato
{
    /// <summary>
    /// A NonBlockingLogger that appends to a file.
    /// </summary>
    public class NonBlockingFileLogger : NonBlockingLogger
    {
        public NonBlockingFileLogger(string path)
            : base(new StreamWriter(path, true, new UTF8Encoding(false)))
        {
        }
    }
}
