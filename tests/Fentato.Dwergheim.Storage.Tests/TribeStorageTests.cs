/*
 * Writes a bare TribeState straight into the clan file with SimpleSerializer, then checks that
 * TribeStorage still loads it, with its leader and its single member.
 */
using System;
using System.IO;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Storage;

using Xunit;

namespace Fentato.Dwergheim.Storage.Tests
{
    [Collection("user folder")]
    public class TribeStorageTests
    {
        [Fact]
        public void ClanFileInTheOlderFormatLoads()
        {
            using (new UserFolder())
            {
                var tribe = new TribeState { Name = "Clan", LeaderName = "Urist", OwnerIdentity = "peer" };
                tribe.Members.Add(new AgentState { UniqueId = "a1", TribeId = "peer" });
                // The path is LocalApplicationData with the relative clan path appended as is. The
                // surrounding UserFolder points that folder at a temporary directory.
                var filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Files.TribeFileRelativePath;
                using (var stream = File.Create(filePath))
                {
                    SimpleSerializer.IntoStream(tribe, stream);
                }

                var storage = new TribeStorage(null);

                Assert.Equal(TribeStorage.TribeSuccessfullyLoadedMessage, storage.LoadTribe());
                Assert.Equal("Urist", storage.LocalTribe.Tribe.LeaderName);
                Assert.Single(storage.LocalTribe.Tribe.Members);
            }
        }
    }
}
