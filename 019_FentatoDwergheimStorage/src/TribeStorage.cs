/*
 * Stores the player's single clan file, Clan.drt, and keeps the last clan saved or loaded in
 * LocalTribe. Saving stamps a UTC round-trip SaveDate and writes the clan, or deletes the file
 * when the clan has no members. Loading accepts both the current StoriedTribeState layout and an
 * older bare TribeState. It then overwrites the owner and member ids with the peer id given to the
 * constructor. The public methods catch every exception and return a message string, or
 * DateTime.MinValue for the date, so callers compare results with the message constants.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using System;
using System.Globalization;
using System.IO;

namespace Fentato.Dwergheim.Storage
{
    public class TribeStorage : TribeStoring
    {
        public const string TribeSuccessfullyLoadedMessage = "Clan loaded OK.";
        public const string TribeSuccessfullySavedMessage = "Clan saved OK.";
        public const string TribeDeletedMessage = "Your clan is no more! Create a new one.";

        private string peerId;
        public StoriedTribeState LocalTribe { get; private set; }
        /// <summary>
        /// True only after a successful save or load in this instance. A save that deletes the file
        /// does not reset LocalTribe.
        /// </summary>
        public bool DoesTribeExist => LocalTribe != null;

        public TribeStorage(string peerId)
        {
            this.peerId = peerId;
        }

        public string SaveTribe(StoriedTribeState tribe)
        {
            try
            {
                return TrySaveTribe(tribe);
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public string LoadTribe()
        {
            try
            {
                return TryLoadTribe();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public DateTime GetModifiedDateUtc()
        {
            try
            {
                return TryGetModifiedDateUtc();
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        private string TrySaveTribe(StoriedTribeState tribe)
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var filePath = localFolder + Files.TribeFileRelativePath;

            // A clan with zero members deletes the file and skips writing. File.Delete raises no
            // error if the file is already gone.
            if (tribe.Tribe.Members.Count == 0)
            {
                File.Delete(filePath);
                return TribeDeletedMessage;
            }

            // The "o" format with UtcNow gives an ISO 8601 string ending in Z, which
            // TryGetModifiedDateUtc parses back as a UTC time.
            tribe.SaveDate = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
            using (var stream = File.Create(filePath))
            {
                SimpleSerializer.IntoStream(tribe, stream);
                stream.SetLength(stream.Position);
                // Assigned inside the using block, after serialization succeeds. If writing
                // throws, LocalTribe keeps its previous value.
                LocalTribe = tribe;
            }

            return TribeSuccessfullySavedMessage;
        }

        private string TryLoadTribe()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            using (var stream = File.OpenRead(localFolder + Files.TribeFileRelativePath))
            {
                try
                {
                    LocalTribe = SimpleSerializer.FromStream<StoriedTribeState>(stream);
                }
                catch
                {
                    // Older file did not have StoriedTribeState, just TribeState
                    stream.Position = 0;
                    // Reads the older layout from the rewound stream. If this read also fails, the
                    // exception reaches LoadTribe, which returns its message, and LocalTribe keeps
                    // its previous value.
                    var tribe = SimpleSerializer.FromStream<TribeState>(stream);
                    LocalTribe = new StoriedTribeState
                    {
                        Tribe = tribe,
                    };
                }
                // Runs after LocalTribe has been set by either path, so the ids are replaced for
                // both file layouts.
                SetAgentTribeIds();
            }

            if (string.IsNullOrEmpty(LocalTribe.SaveDate))
            {
                // Older file did not have SaveDate in the StoriedTribeState - set it from the
                // file modified date.
                DateTime lastModified = GetModifiedDateUtc();
                // GetModifiedDateUtc opens the file again. If that read throws, the stored
                // SaveDate becomes DateTime.MinValue in round-trip form, not the file's write
                // time.
                LocalTribe.SaveDate = lastModified.ToString("o", CultureInfo.InvariantCulture);
            }

            return TribeSuccessfullyLoadedMessage;
        }

        private void SetAgentTribeIds()
        {
            // If user has no peer network identity, keep the old one in the file.
            if (this.peerId != null)
            {
                // Replaces the owner identity and every member's TribeId with this machine's peer
                // id.
                LocalTribe.Tribe.OwnerIdentity = this.peerId;

                foreach (var member in LocalTribe.Tribe.Members)
                {
                    member.TribeId = this.peerId;
                }
            }
        }

        private DateTime TryGetModifiedDateUtc()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var filePath = localFolder + Files.TribeFileRelativePath;

            // Use the SaveDate value to avoid potential timezone issues on local machine.
            StoriedTribeState tribe = null;
            using (var stream = File.OpenRead(filePath))
            {
                tribe = SimpleSerializer.FromStream<StoriedTribeState>(stream);
            }
            if (tribe != null && !String.IsNullOrEmpty(tribe.SaveDate))
            {
                // RoundtripKind keeps the UTC kind marked by the trailing Z, so no local time zone
                // conversion takes place.
                return DateTime.Parse(tribe.SaveDate, CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind);
            }

            // Couldn't load the SaveDate property, fall back to the last-modified
            // date for the file.
            return File.GetLastWriteTimeUtc(filePath);
        }
    }
}
