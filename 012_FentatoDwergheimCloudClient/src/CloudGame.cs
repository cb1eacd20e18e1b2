/*
 * Asks a cloud function which game host a player at a given location should join, and passes the
 * answer to caller-supplied callbacks instead of returning it. ConnectToGame refreshes the
 * identity and builds a JSON request from the location, app name and identity id.
 * CreateLambdaRequest wraps that request in a SignedAwsHttpRequestMessage, using the current
 * credentials and region. A send exception or a non-success status ends in onFailure with a fixed
 * message. An error text in the reply goes to onFailure unchanged, and any other reply gives
 * onSuccess a host address.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Fentato.Dwergheim.Shared;
using Newtonsoft.Json;
using Fentato.Dwergheim.Models.User;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Cloud.Shared;

namespace Fentato.Dwergheim.Cloud.Client
{
    public class CloudGame : CloudPlayable
    {
        /// <summary>
        /// Passed to onFailure whenever the send throws or the status is not a success, whatever
        /// the real cause was.
        /// </summary>
        public const string ErrorAskToCheckNetworkConnection = "Please check your network connection.";

        private readonly string appName;
        private readonly HttpClient httpClient;
        private readonly Authenticating authentication;
        private readonly string region;

        public CloudGame(string appName, HttpClient httpClient, Authenticating authentication, string region)
        {
            this.appName = appName;
            this.httpClient = httpClient;
            this.authentication = authentication;
            this.region = region;
        }

        public async Task ConnectToGame(Geoposition userLocation, Action<GameHostAddress> onSuccess, Action<string> onFailure)
        {
            // Awaited first. Exceptions from this call and from GetUserIdentityId are not caught
            // here, so they reach the caller instead of onFailure.
            await authentication.RefreshIdentity();

            string identityId = await authentication.GetUserIdentityId();
            var connectToGameRequest = new ConnectToGameRequest
            {
                Latitude = userLocation.Latitude,
                Longitude = userLocation.Longitude,
                GameName = appName,
                IdentityId = identityId
            };

            string payload = JsonConvert.SerializeObject(connectToGameRequest);

            HttpResponseMessage response;
            using (var msg = CreateLambdaRequest(FunctionNames.ConnectToGame, payload, region))
            {
                try
                {
                    response = await httpClient.SendAsync(msg);
                    // Turns a non-success status into an exception so it takes the same onFailure
                    // path as a network error. The catch returns, which is why response is always
                    // assigned after this block.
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
            Log.Debug("ConnectToGame Response");
            Log.Debug(responseContent);
            Log.Debug("End ConnectToGame Response");

            var tribeResponse = JsonConvert.DeserializeObject<ConnectToGameResponse>(responseContent);
            // An empty or missing ErrorMessage is the only success test, and the address fields
            // are copied without checks.
            if (String.IsNullOrEmpty(tribeResponse.ErrorMessage))
            {
                var gameHostAddress = new GameHostAddress
                {
                    IpAddress = tribeResponse.IpAddress,
                    LobbyPort = tribeResponse.LobbyPort,
                    GamePort = tribeResponse.GamePort,
                };

                onSuccess.Invoke(gameHostAddress);
            }
            else
            {
                onFailure.Invoke(tribeResponse.ErrorMessage);
            }
        }

        private HttpRequestMessage CreateLambdaRequest(string lambdaName, string payload, string region)
        {
            string uriString = $"https://lambda.{region}.amazonaws.com/2015-03-31/functions/{lambdaName}/invocations";

            return new SignedAwsHttpRequestMessage(HttpMethod.Post, uriString,
                httpClient.DefaultRequestHeaders.UserAgent.ToString(), payload, authentication.Credentials as Credentials, region);
        }
    }
}
