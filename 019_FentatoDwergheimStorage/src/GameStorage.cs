/*
 * Saves and loads the whole simulation state as .drg files, either as raw serialized bytes or as
 * Base64 text, and remembers the last state and file it handled. The public save and load methods
 * pass a converter to shared helpers. These helpers choose the file name, catch every exception
 * and return a message string. Success is signalled only by the exact strings "World saved OK."
 * and "World loaded OK.". CurrentGameFileName persists between calls, so a save with a null
 * filename reuses the last saved or loaded file. SetNewGame and ClearGameState reset the name.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Fentato.Dwergheim.Storage
{
    public class GameStorage : GameStoring
    {
        public SimState GameState { get; private set; }
        public string CurrentGameFileName { get; private set; }

        public string SaveGame(SimState gameState, string filename)
        {
            return InternalSaveGame(gameState, filename, (sim, stream) => SimpleSerializer.IntoStream(sim, stream));
        }

        public string LoadGame(string filename)
        {
            return InternalLoadGame(filename, (stream) => SimpleSerializer.FromStream<SimState>(stream));
        }

        public string SaveGameBase64Encoded(SimState gameState, string filename)
        {
            return InternalSaveGame(gameState, filename, (sim, stream) =>
            {
                byte[] gameStateSerialized = SimpleSerializer.Serialize(sim);
                var gameStateAsString = Convert.ToBase64String(gameStateSerialized);
                // leaveOpen is true, so disposing the writer flushes the text but keeps the file
                // stream open for the SetLength call in TrySaveGame. The UTF-8 encoding writes no
                // byte-order mark.
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
                {
                    writer.Write(gameStateAsString);
                }
            });
        }

        public string LoadGameBase64Encoded(string filename)
        {
            return InternalLoadGame(filename, (stream) =>
            {
                using (var reader = new StreamReader(stream))
                {
                    return SimpleSerializer.Deserialize<SimState>(Convert.FromBase64String(reader.ReadToEnd()));
                }
            });
        }

        private string InternalSaveGame(SimState gameState, string filename, Action<SimState, Stream> converter)
        {
            // Picks the file name in three cases. If both names are null, the next free autosave
            // name is chosen. An explicit filename always wins. Otherwise the current name is
            // reused.
            if (CurrentGameFileName == null && filename == null)
            {
                CurrentGameFileName = FindFreeAutosaveFilename();
            }
            else if (filename != null)
            {
                CurrentGameFileName = filename;
            }

            try
            {
                return TrySaveGame(gameState, converter);
            }
            catch (Exception e)
            {
                // Clearing the name after a failure sends the next unnamed save to a new autosave
                // file instead of the path that just failed.
                CurrentGameFileName = null;
                return e.Message;
            }
        }

        private string InternalLoadGame(string filename, Func<Stream, SimState> converter)
        {
            try
            {
                return TryLoadGame(filename, converter);
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public bool LoadLatest()
        {
            var returnValue = "";

            var saveGameFiles = Files.SaveGameFiles();
            DateTime latestWrittenDate = DateTime.MinValue;
            // Aggregate keeps the path with the newest UTC write time, tracked in the captured
            // latestWrittenDate. Files whose time cannot be read are skipped. An empty folder
            // leaves the seed value "".
            var latestFilename = saveGameFiles.Aggregate("", (latest, current) =>
            {
                try
                {
                    var currentWrittenDate = File.GetLastWriteTimeUtc(current);
                    if (currentWrittenDate > latestWrittenDate)
                    {
                        latestWrittenDate = currentWrittenDate;
                        return current;
                    }
                    return latest;
                }
                catch (Exception)
                {
                    return latest;
                }
            });
            if (latestFilename.Length > 0)
            {
                returnValue = LoadGame(latestFilename);
            }

            // Depends on the exact text returned by TryLoadGame, so any error message, or having
            // no files at all, gives false.
            return returnValue == "World loaded OK.";
        }

        public void ClearGameState()
        {
            SetNewGame(null);
        }

        public void SetNewGame(SimState simState)
        {
            GameState = simState;
            CurrentGameFileName = null;
        }

        private string TrySaveGame(SimState gameState, Action<SimState, Stream> converter)
        {
            using (var stream = File.Create(CurrentGameFileName))
            {
                converter(gameState, stream);
                stream.SetLength(stream.Position);
            }

            // GameState is updated only after the file has been written, so a failed save leaves
            // the previous state in place.
            GameState = gameState;
            return "World saved OK.";
        }

        private string TryLoadGame(string filename, Func<Stream, SimState> converter)
        {
            using (var stream = File.OpenRead(filename))
            {
                GameState = converter(stream);
            }

            // A null result still overwrites GameState with null, but it does not update
            // CurrentGameFileName.
            if (GameState != null)
            {
                CurrentGameFileName = filename;
                return "World loaded OK.";
            }
            return $"Unable to load World from {filename}";
        }

        private string FindFreeAutosaveFilename()
        {
            var autosaveNum = 1;
            var autosaveName = $"Autosave{autosaveNum.ToString().PadLeft(3, '0')}";
            var existingFilenames = Files.SaveGameFiles().Select(Path.GetFileNameWithoutExtension);
            // existingFilenames is a deferred query, so each Contains call reads the folder again.
            // For example, with Autosave001 and Autosave002 present, the loop stops at
            // Autosave003. PadLeft pads to at least three digits, so 1000 gives Autosave1000.
            while (existingFilenames.Contains(autosaveName))
            {
                autosaveNum++;
                var paddedNumber = autosaveNum.ToString().PadLeft(3, '0');
                autosaveName = $"Autosave{paddedNumber}";
            }
            return Files.NameToSavePathWithExtension(autosaveName);
        }
    }
}
