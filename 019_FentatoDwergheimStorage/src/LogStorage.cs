/*
 * Appends one line per generated world to a CSV log in the local application data folder. The file
 * keeps a header plus at most the 100 newest entries. When the file is full, the oldest entry is
 * dropped.
 */
using System;
using System.IO;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Storage
{
    /// <summary>
    /// Holds one log row. TerrainSeed receives the same seed, but ToString leaves it out, so each
    /// row has the three fields named in the header.
    /// </summary>
    class WorldLog
    {
        public DateTime TimeStamp;
        public int InitialSeed;
        public int TerrainSeed;
        public string Size;

        public WorldLog(int seed, string size)
        {
            TimeStamp = DateTime.Now;
            InitialSeed = seed;
            TerrainSeed = seed;
            Size = size;
        }

        public override string ToString()
        {
            return $"{TimeStamp}, {InitialSeed}, {Size}";
        }
    }

    public class LogStorage : LogStoring
    {
        public void AddWorld(int seed, Size size)
        {
            // Only the first two configured sizes get their own names; any other size is logged as
            // Large.
            var sizeString = size == WorldSizeConfiguration.Sizes[0] ? "Small" : size == WorldSizeConfiguration.Sizes[1] ? "Medium" : "Large";
            var log = new WorldLog(seed, sizeString);
            this.AppendToLog(log);
        }

        private bool AppendToLog(WorldLog log)
        {
            try
            {
                var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var path = localFolder + Files.WorldLogFileRelativePath;
                var logString = log.ToString();

                var header = "LocalDateTime, Seed, Size";

                if (!File.Exists(path))
                {
                    File.WriteAllLines(path, new[] { header, logString });
                }
                else
                {
                    var previousLog = File.ReadAllLines(path);
                    var newLog = new string[Math.Min(previousLog.Length + 1, 101)];

                    var logLinesToSkip = 0;
                    newLog[0] = header;

                    if (previousLog.Length >= 101)
                    {
                        logLinesToSkip = previousLog.Length - 101 + 1;
                    }

                    for (var i = 1; i < 100 && i + logLinesToSkip < previousLog.Length; i++)
                    {
                        newLog[i] = previousLog[logLinesToSkip + i];
                    }

                    newLog[newLog.Length - 1] = logString;
                    File.WriteAllLines(path, newLog);
                }

                return true;
            }
            catch (Exception)
            {
                // Any I/O failure returns false, and AddWorld ignores this result.
                return false;
            }
        }
    }
}
