/*
 * Checks that NonBlockingFileLogger, installed on the static Log, writes every line of an enabled
 * category in order and none of a disabled one, restoring the static settings afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Fentato.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void FileLoggerWritesEveryLineOfItsCategoriesInOrder()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            var logger = new NonBlockingFileLogger(path);
            Log.Logger = logger;
            // Categories 1 and 256 are enabled but 2 is not, so all the alternating 1 and 256
            // lines appear and no "agents" line does. Each file line is compared only after its
            // first space.
            Log.Categories = 1 | 256;
            try
            {
                for (int i = 0; i < 1000; i++)
                {
                    Log.Trace("line " + i, i % 2 == 0 ? 1u : 256u);
                    Log.Trace("agents " + i, 2);
                }

                logger.Flush();
                var lines = File.ReadAllLines(path);

                Assert.Equal(Enumerable.Range(0, 1000).Select(i => "line " + i), lines.Select(line => line.Substring(line.IndexOf(' ') + 1)));
            }
            finally
            {
                Log.Logger = null;
                Log.Categories = uint.MaxValue;
                File.Delete(path);
            }
        }
    }
}
