/*
 * Runs the cloud tribe client against a fake Lambda host. Each test queues a JSON reply under the
 * function the call should reach, runs the client as a fixed signed-in player, and then reads back
 * the single recorded invocation. The upload test checks the request body, the base64 tribe inside
 * it and the signature header. The download theory checks that a stored tribe is handed over only
 * when its save date is later than the local one; otherwise the stored date goes to the second
 * callback.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Fentato.Dwergheim.Cloud.Shared;
using Fentato.Dwergheim.Models;
using Newtonsoft.Json;
using Xunit;

namespace Fentato.Dwergheim.Cloud.Client.Tests
{
    public class CloudTribeTests
    {
        /// <summary>
        /// Ends in a space because FakeLambdaHost keys each call as the request host, a space, then
        /// the function name taken from the path. Upload and Download are built the same way so
        /// that they match those keys.
        /// </summary>
        private const string Host = "lambda.eu-west-1.amazonaws.com ";
        private const string Upload = Host + "dwergheim-lambdas-pipelin-DwergheimUploadTribeFunc-TWCX7JS7Y6T0";
        private const string Download = Host + "dwergheim-lambdas-pipelin-DwergheimDownloadTribeFu-1MH2LO019NBZA";

        private readonly FakeLambdaHost lambda = new FakeLambdaHost();

        [Fact]
        public async Task UploadSendsTheTribeBase64UnderTheUploadFunctionSignedWithSortedLowerCaseHeaders()
        {
            var tribe = new StoriedTribeState { Tribe = new TribeState { Name = "Stonefolk", OwnerIdentity = "owner-1" } };
            lambda.Replies[Upload] = JsonConvert.SerializeObject(new TribeResponse { DoesTribeExist = true });
            bool succeeded = false;

            await new CloudTribe("Game.V1", new HttpClient(lambda), new SignedIn(), "eu-west-1")
                .UploadTribe(tribe, () => succeeded = true, error => Assert.Fail(error));

            // Assert.Single fails unless the client made exactly one call, and it hands back that
            // call's function key, body and authorization.
            var (function, body, authorization) = Assert.Single(lambda.Invocations);
            var request = JsonConvert.DeserializeObject<TribeRequest>(body);
            Assert.True(succeeded);
            Assert.Equal(Upload, function);
            Assert.Equal(("owner-1", "identity-1", "Game.V1"), (request.StorageKey, request.IdentityId, request.GameName));
            Assert.Equal("Stonefolk", SimpleSerializer.Deserialize<StoriedTribeState>(Convert.FromBase64String(request.Tribe)).Tribe.Name);
            Assert.StartsWith("AWS4-HMAC-SHA256 Credential=AKID/", authorization);
            // The trailing comma pins SignedHeaders to exactly this sorted, lower-case list, so a
            // longer list that only starts this way does not pass.
            Assert.Contains("SignedHeaders=content-length;content-type;host;user-agent;x-amz-api-version;x-amz-content-sha256;x-amz-date;x-amz-invocation-type;x-amz-security-token,", authorization);
        }

        /// <summary>
        /// The stored save date, in hours relative to the local one. At 1 the cloud copy is newer
        /// and must be returned. At 0 (equal) and -1 (older) the tribe stays unset and the stored
        /// date goes to the second callback.
        /// </summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(0, false)]
        [InlineData(-1, false)]
        public async Task DownloadReturnsTheStoredTribeOnlyWhenItIsNewer(int storedHoursLater, bool expectStored)
        {
            var local = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            var stored = local.AddHours(storedHoursLater);
            lambda.Replies[Download] = JsonConvert.SerializeObject(new TribeResponse
            {
                DoesTribeExist = true,
                SaveDate = stored.ToString("o", CultureInfo.InvariantCulture),
                TribeState = Convert.ToBase64String(SimpleSerializer.Serialize(new StoriedTribeState { Tribe = new TribeState { Name = "Stored" } })),
            });
            StoriedTribeState newer = null;
            DateTime? keptAgainst = null;

            await new CloudTribe("Game.V1", new HttpClient(lambda), new SignedIn(), "eu-west-1")
                .DownloadNewerTribe("owner-1", local, tribe => newer = tribe, date => { keptAgainst = date; return Task.CompletedTask; }, error => Assert.Fail(error));

            var request = JsonConvert.DeserializeObject<TribeRequest>(Assert.Single(lambda.Invocations).Body);
            Assert.Equal(Download, lambda.Invocations[0].Function);
            // The local date goes out in round-trip "o" form, with seven fraction digits and a Z
            // suffix.
            Assert.Equal(("owner-1", "2024-05-01T10:00:00.0000000Z"), (request.StorageKey, request.ModificationDateUtc));
            Assert.Equal(expectStored, newer?.Tribe.Name == "Stored");
            // In the 0 case the stored and local dates are equal, yet the second callback still
            // receives the stored one.
            Assert.Equal(expectStored ? null : stored, keptAgainst);
        }
    }
}
