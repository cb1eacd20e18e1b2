/*
 * Builds the load-game list for one folder: every .drg file, ordered newest first by UTC write
 * time. Each file is read in full so the list can show its name, in-game time and write date. A
 * file that fails to open or deserialize is left out and does not stop the rest of the list.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fentato.Dwergheim.Storage
{
    public class GameFileLister : GameFileListing
    {
        private readonly string path;

        public GameFileLister(string path)
        {
            this.path = path;
        }

        public IEnumerable<GameFileDisplay> ListGameFiles()
        {
            var files = Directory.EnumerateFiles(path, "*.drg")
                .Select(filename => new Tuple<string, DateTime>(filename, File.GetLastWriteTimeUtc(filename)))
                .ToList();

            var returnValue = new List<GameFileDisplay>();

            // Comparing B with A sorts in descending order, so the most recently written file
            // comes first.
            files.Sort((fileA, fileB) => fileB.Item2.CompareTo(fileA.Item2));

            foreach (var filenameAndDate in files)
            {
                try
                {
                    // Holds the full file path, which is passed on as the entry's key.
                    string fileDateTimeKey = filenameAndDate.Item1;
                    DateTime lastWriteTime = filenameAndDate.Item2;
                    var fileDisplayWithoutDrg = Path.GetFileNameWithoutExtension(fileDateTimeKey);

                    SimState gameState = null;
                    using (var stream = File.OpenRead(fileDateTimeKey))
                    {
                        gameState = SimpleSerializer.FromStream<SimState>(stream);
                    }

                    // Any exception here, such as a null state or world, falls to the catch below
                    // and drops only this file.
                    var time = new DwergDateTime(gameState.World.Time);

                    var file = new GameFileDisplay(fileDateTimeKey, fileDisplayWithoutDrg, time.ToString(), lastWriteTime);
                    returnValue.Add(file);
                }
                catch (Exception)
                {
                    // A single corrupted file should not interrupt
                    continue;
                }
            }

            return returnValue;
        }
    }
}
