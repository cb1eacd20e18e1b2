/*
 * Points XDG_DATA_HOME at a new uniquely named temporary folder for the life of one object and
 * creates the application directories under it. Dispose restores the earlier value and deletes the
 * folder with everything in it. Tests in the "user folder" collection are not run in parallel,
 * because the variable is process-wide.
 */
using System;
using System.IO;
using Fentato.Dwergheim.Storage;
using Xunit;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    /// <summary>
    /// Points the game's data folder (XDG_DATA_HOME) at a fresh temporary folder for one test.
    /// </summary>
    public sealed class UserFolder : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string root = Path.Combine(Path.GetTempPath(), "dwerg-game-tests-" + Guid.NewGuid().ToString("N"));

        public UserFolder()
        {
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            // Called only after XDG_DATA_HOME points at root, so the directories are made under
            // the temporary folder.
            Files.CreateApplicationDirectories();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
            Directory.Delete(root, true);
        }
    }

    [CollectionDefinition("user folder", DisableParallelization = true)]
    public class UserFolderCollection
    {
    }
}
