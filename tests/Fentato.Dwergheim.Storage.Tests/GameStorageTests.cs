/*
 * Round-trips a small hand-built SimState through GameStorage's binary and Base64 formats, checks
 * which autosave slot unnamed saves take and which save LoadLatest picks, and checks
 * GameFileLister's ordering and skipping. Every test runs inside a UserFolder, so all files land
 * in a fresh temporary data folder. The "user folder" collection runs these tests one at a time
 * because that folder is set for the whole process.
 */
using System;
using System.IO;
using System.Linq;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Storage;

using Xunit;

namespace Fentato.Dwergheim.Storage.Tests
{
    [Collection("user folder")]
    public class GameStorageTests
    {
        /// <summary>
        /// Fills one of each nested state kind, so a format that drops any of them changes the
        /// serialized comparison: an item, a hidden location, a member with a skill, and a tribe
        /// flag. The name and day vary, so saves can be told apart.
        /// </summary>
        private static SimState SmallWorld(string name, int day)
        {
            // A 2 by 2 by 2 land needs Volume() = 8 terrain bytes.
            var size = new Size(2, 2, 2);
            var world = new WorldState
            {
                Name = name,
                Seed = 7,
                InitialSeed = 3,
                Time = new DwergDateTimeState { Date = new DwergDateState { Day = day, Season = 1, Year = 2 }, Time = 90 },
                Land = new LandState { Size = new ProtoSize(size), Terrain = new byte[size.Volume()], Checksum = 42, WaterTableHeight = 1 },
                Items = new ItemsState()
            };
            world.Items.Items.Add(new ItemState
            {
                EntityState = new EntityState { Id = ThingId.Axe, Name = "axe", Location = new ProtoLocation(new Location(1, 0, 1)) },
                Material = ThingId.Copper,
                HitPoints = 5
            });
            world.HiddenLocations.Add(new ProtoLocation(new Location(0, 1, 0)));
            var tribe = new TribeState { Name = "Clan", LeaderName = "Urist", OwnerIdentity = "peer" };
            tribe.Members.Add(new AgentState { UniqueId = "a1", TribeId = "peer", Gender = Gender.Female, VoicePitch = 1.25f });
            tribe.Members[0].Skills.Add(new SkillState { Id = ThingId.Axe, Value = 12 });
            tribe.Flags.Add("SkipAllTutorials");
            var sim = new SimState { Version = 1, World = world };
            sim.Tribes.Add(tribe);
            return sim;
        }

        [Fact]
        public void SavedGameLoadsBackEqualInBinaryAndBase64()
        {
            using (new UserFolder())
            {
                var sim = SmallWorld("Hill", 3);
                var storage = new GameStorage();

                Assert.Equal("World saved OK.", storage.SaveGame(sim, Files.NameToSavePathWithExtension("binary")));
                // The load message is checked on a throwaway instance. The file is then loaded
                // again into binary, which keeps its GameState for the comparison below.
                Assert.Equal("World loaded OK.", new GameStorage().LoadGame(Files.NameToSavePathWithExtension("binary")));
                var binary = new GameStorage();
                binary.LoadGame(Files.NameToSavePathWithExtension("binary"));

                Assert.Equal("World saved OK.", storage.SaveGameBase64Encoded(sim, Files.NameToSavePathWithExtension("text")));
                var text = new GameStorage();
                Assert.Equal("World loaded OK.", text.LoadGameBase64Encoded(Files.NameToSavePathWithExtension("text")));

                // Comparing serializer output compares the whole state by value. The single-field
                // asserts after it point to what broke if it fails.
                var expected = SimpleSerializer.Serialize(sim);
                foreach (var loaded in new[] { binary.GameState, text.GameState })
                {
                    Assert.Equal(expected, SimpleSerializer.Serialize(loaded));
                    Assert.Equal("Urist", loaded.Tribes.Single().LeaderName);
                    Assert.Equal(new Location(1, 0, 1), new Location(loaded.World.Items.Items.Single().EntityState.Location));
                    Assert.Equal(1.25f, loaded.Tribes[0].Members[0].VoicePitch);
                }
            }
        }

        [Fact]
        public void UnnamedSavesGoToFreeAutosaveFilesAndTheNewestIsContinued()
        {
            using (new UserFolder())
            {
                var first = new GameStorage();
                first.SaveGame(SmallWorld("First", 1), null);
                var second = new GameStorage();
                second.SaveGame(SmallWorld("Second", 2), null);
                // Moves the first file's write time back an hour, so the second is newest by time
                // whatever the clock resolution.
                File.SetLastWriteTimeUtc(first.CurrentGameFileName, DateTime.UtcNow.AddHours(-1));

                // Each unnamed save takes the next free autosave number.
                Assert.EndsWith("Autosave001.drg", first.CurrentGameFileName);
                Assert.EndsWith("Autosave002.drg", second.CurrentGameFileName);
                var latest = new GameStorage();
                Assert.True(latest.LoadLatest());
                Assert.Equal("Second", latest.GameState.World.Name);
            }
        }

        [Fact]
        public void ListerShowsReadableSavesNewestFirst()
        {
            using (new UserFolder())
            {
                var storage = new GameStorage();
                storage.SaveGame(SmallWorld("Old", 1), Files.NameToSavePathWithExtension("Old"));
                storage.SaveGame(SmallWorld("New", 2), Files.NameToSavePathWithExtension("New"));
                // Old is dated a day back and Broken holds text that is not a game. The listing
                // must drop Broken and sort by write time, newest first.
                File.SetLastWriteTimeUtc(Files.NameToSavePathWithExtension("Old"), DateTime.UtcNow.AddDays(-1));
                File.WriteAllText(Files.NameToSavePathWithExtension("Broken"), "not a game");

                var listed = new GameFileLister(Files.SaveDirectory()).ListGameFiles().ToList();

                // Names are listed without their extension.
                Assert.Equal(new[] { "New", "Old" }, listed.Select(file => file.Name));
                Assert.True(listed[0].DateTime > listed[1].DateTime);
            }
        }
    }
}
