/*
 * Stores, fetches and deletes a player's saved tribe through signed calls to cloud functions,
 * reporting results through callbacks. Every public call refreshes the identity first. One of the
 * CreateTribeTransmission overloads then builds a JSON TribeRequest carrying the storage key,
 * identity id and app name, plus a Base64 save and an ISO 8601 round-trip timestamp where
 * relevant. CreateLambdaRequest signs it with the current credentials for the configured region.
 * The reply's ErrorMessage, DoesTribeExist, SaveDate and TribeState fields decide which callback
 * runs, and save data passes through SimpleSerializer in both directions.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Fentato.Dwergheim.Shared;
using Newtonsoft.Json;
using Fentato.Dwergheim.Models.User;
using System.Security.Cryptography;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Cloud.Shared;
using System.Globalization;

namespace Fentato.Dwergheim.Cloud.Client
{
    public class CloudTribe : Tribelike
    {
        public const string ErrorAskToCheckLatestGameIsInstalled = "Please check this is the latest version of Dwerg Saga.";
        /// <summary>
        /// Used for any send exception or non-success status. ErrorAskToCheckLatestGameIsInstalled
        /// covers saves that cannot be decoded and writes the server does not confirm.
        /// </summary>
        public const string ErrorAskToCheckNetworkConnection = "Please check your network connection.";

        private readonly string appName;
        private readonly HttpClient httpClient;
        private readonly Authenticating authentication;
        private readonly string region;

        public CloudTribe(string appName, HttpClient httpClient, Authenticating authentication, string region)
        {
            this.appName = appName;
            this.httpClient = httpClient;
            this.authentication = authentication;
            this.region = region;
        }

        /// <summary>
        /// Compares the server's save time with modificationDateUtc. It calls onFailure on errors
        /// and onNoNewerTribe with MinValue when no save exists. A save that is not newer calls
        /// onNoNewerTribe with the server time, and a newer one calls onNewerTribe with the decoded
        /// state. For example, a local time of 10:00 UTC against a server save at 09:00 UTC calls
        /// onNoNewerTribe with 09:00.
        /// </summary>
        public async Task DownloadNewerTribe(string userId, DateTime modificationDateUtc, Action<StoriedTribeState> onNewerTribe,
            Func<DateTime, Task> onNoNewerTribe, Action<string> onFailure)
        {
            await authentication.RefreshIdentity();
            string payload = await CreateTribeTransmission(userId, modificationDateUtc.ToString("o", CultureInfo.InvariantCulture));

            HttpResponseMessage response;
            using (var msg = CreateLambdaRequest(FunctionNames.DownloadTribe, payload, region))
            {
                try
                {
                    response = await httpClient.SendAsync(msg);
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    onFailure.Invoke(ErrorAskToCheckNetworkConnection);
                    return;
                }
            }

            string responseContent = await response.Content.ReadAsStringAsync();
            
            TribeResponse tribeResponse = JsonConvert.DeserializeObject<TribeResponse>(responseContent);

            if (!String.IsNullOrEmpty(tribeResponse.ErrorMessage))
            {
                onFailure.Invoke(tribeResponse.ErrorMessage);            
            }
            else if (!tribeResponse.DoesTribeExist)
            {
                await onNoNewerTribe.Invoke(DateTime.MinValue);
            }
            else
            {
                // RoundtripKind keeps the UTC kind of a trailing Z. The comparison below uses
                // ticks only, so both sides must be UTC for it to mean anything. A missing
                // SaveDate makes Parse throw, and that exception is not caught here.
                DateTime saveDateUtc = DateTime.Parse(tribeResponse.SaveDate, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

                // A save with the same time, or with no state, counts as not newer.
                if (tribeResponse.TribeState != null && saveDateUtc > modificationDateUtc)
                {
                    // This catch also covers exceptions thrown by onNewerTribe itself, which are
                    // then reported as an out-of-date game after the callback has already run.
                    try
                    {
                        var saveBytes = Convert.FromBase64String(tribeResponse.TribeState);
                        var newTribe = SimpleSerializer.Deserialize<StoriedTribeState>(saveBytes);
                        onNewerTribe.Invoke(newTribe);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"DownloadNewerTribe: Unable to parse clan: {e.Message}");
                        onFailure.Invoke(ErrorAskToCheckLatestGameIsInstalled);
                    }
                }
                else
                {
                    await onNoNewerTribe.Invoke(saveDateUtc);
                }
            }
        }
        
        /// <summary>
        /// Stamps the upload with the current UTC time as its modification date.
        /// </summary>
        public async Task UploadTribe(StoriedTribeState tribe, Action onSuccess, Action<string> onFailure)
        {    
            await WriteTribe(tribe, FunctionNames.UploadTribe, DateTime.UtcNow, onSuccess, onFailure);
        }

        /// <summary>
        /// Success needs both an empty ErrorMessage and DoesTribeExist true. A reply with neither
        /// reports an out-of-date game.
        /// </summary>
        private async Task WriteTribe(StoriedTribeState tribe, string lambdaFunction, DateTime modificationDateUtc, 
            Action onSuccess, Action<string> onFailure)
        {
            await authentication.RefreshIdentity();
            string payload = await CreateTribeTransmission(tribe, modificationDateUtc);

            HttpResponseMessage response;
            using (var msg = CreateLambdaRequest(lambdaFunction, payload, region))
            {
                try
                {
                    response = await httpClient.SendAsync(msg);
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    onFailure.Invoke(ErrorAskToCheckNetworkConnection);
                    return;
                }
            }

            string responseContent = await response.Content.ReadAsStringAsync();
            var tribeResponse = JsonConvert.DeserializeObject<TribeResponse>(responseContent);

            if (!String.IsNullOrEmpty(tribeResponse.ErrorMessage))
            {
                onFailure.Invoke(tribeResponse.ErrorMessage);            
            }
            else if (tribeResponse.DoesTribeExist)
            {
                onSuccess.Invoke();
            }
            else
            {
                onFailure.Invoke(ErrorAskToCheckLatestGameIsInstalled);
            }
        }

        /// <summary>
        /// Sends a delete request for userId. Once the identity calls succeed, every outcome,
        /// including network errors and error statuses, ends silently with no result.
        /// </summary>
        public async Task DeleteTribe(string userId)
        {
            await authentication.RefreshIdentity();
            string payload = await CreateTribeTransmission(userId);

            using (var msg = CreateLambdaRequest(FunctionNames.DeleteTribe, payload, region))
            {
                try
                {
                    HttpResponseMessage response = await httpClient.SendAsync(msg);
                    response.EnsureSuccessStatusCode();
                }
                catch
                {
                }
            }
        }

        private HttpRequestMessage CreateLambdaRequest(string lambdaName, string payload, string region)
        {
            string uriString = $"https://lambda.{region}.amazonaws.com/2015-03-31/functions/{lambdaName}/invocations";

            return new SignedAwsHttpRequestMessage(HttpMethod.Post, uriString,
                httpClient.DefaultRequestHeaders.UserAgent.ToString(), payload, authentication.Credentials as Credentials, region);
        }

        /// <summary>
        /// Every overload ends in the three-string version, which fills unused fields with empty
        /// strings: a delete sends neither save nor date, and a download sends only the date.
        /// </summary>
        private async Task<string> CreateTribeTransmission(string userId)
        {
            return await CreateTribeTransmission(userId, "", "");
        }
        
        private async Task<string> CreateTribeTransmission(string userId, string modificationDateUtc)
        {
            return await CreateTribeTransmission(userId, "", modificationDateUtc);
        }

        private async Task<string> CreateTribeTransmission(StoriedTribeState tribe, DateTime modificationDateUtc)
        {
            byte[] saveBytes = SimpleSerializer.Serialize(tribe);
            string encodedTribe = Convert.ToBase64String(saveBytes);
            string encodedDateTime = modificationDateUtc.ToString("o", CultureInfo.InvariantCulture);

            // The storage key comes from the tribe's OwnerIdentity, not from a separate user id
            // argument.
            return await CreateTribeTransmission(tribe.Tribe.OwnerIdentity, encodedTribe, encodedDateTime);
        }
        
        private async Task<string> CreateTribeTransmission(string userId, string encodedTribe, string modificationDateUtc)
        {
            // Fetched again for every request, after the caller has awaited RefreshIdentity.
            string identityId = await authentication.GetUserIdentityId();
            
            var request = new TribeRequest
            {
                StorageKey = userId,
                IdentityId = identityId,
                Tribe = encodedTribe,
                ModificationDateUtc = modificationDateUtc,
                GameName = appName
            };

            return JsonConvert.SerializeObject(request);
        }
    }
}
