using System;
using System.IO;

using Fentato.Dwergheim.Storage;

namespace Fentato.Dwergheim.Storage.Tests
{
    /// <summary>
    /// Points the local application data folder (XDG_DATA_HOME) at a fresh temporary folder, so
    /// storage writes where the game would, but not into the user's own files.
    /// </summary>
    public sealed class UserFolder : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public string Root { get; } = Path.Combine(Path.GetTempPath(), "dwerg-tests-" + Guid.NewGuid().ToString("N"));

        public UserFolder()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            Files.CreateApplicationDirectories();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The tests here change one process-wide setting, so they run one at a time.
    /// </summary>
    [Xunit.CollectionDefinition("user folder", DisableParallelization = true)]
    public class UserFolderCollection
    {
    }
}
