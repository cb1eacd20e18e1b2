/*
 * Checks that CloudGame, given a position, sends one connect invocation through an HttpClient
 * backed by a fake host and hands the parsed reply to the success callback. The fake serves the
 * JSON reply registered under the function's key and records each invocation's function and body.
 * The test then checks both the request that went out and the address that came back.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Fentato.Dwergheim.Cloud.Shared;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Newtonsoft.Json;
using Xunit;

namespace Fentato.Dwergheim.Cloud.Client.Tests
{
    public class CloudGameTests
    {
        /// <summary>
        /// Both the key the fake reply is stored under and the function name the invocation must
        /// carry.
        /// </summary>
        private const string Connect = "lambda.eu-west-1.amazonaws.com dwergheim-lambdas-pipelin-DwergheimConnectToGameFu-IWXDRGZRP3YH";

        [Fact]
        public async Task ConnectReturnsTheHostAddressFromTheResponse()
        {
            var lambda = new FakeLambdaHost();
            lambda.Replies[Connect] = JsonConvert.SerializeObject(new ConnectToGameResponse { IpAddress = "192.0.2.7", LobbyPort = 65398, GamePort = 65399 });
            // Stays null unless the success callback runs; in that case the last assert throws
            // instead of comparing.
            GameHostAddress host = null;

            // An error callback fails the test outright, so only the success path can pass.
            await new CloudGame("Game.V1", new HttpClient(lambda), new SignedIn(), "eu-west-1")
                .ConnectToGame(new Geoposition(51.5, -0.1), address => host = address, error => Assert.Fail(error));

            var request = JsonConvert.DeserializeObject<ConnectToGameRequest>(Assert.Single(lambda.Invocations).Body);
            Assert.Equal(Connect, lambda.Invocations[0].Function);
            // The request must carry the given position, the game name and "identity-1" as the
            // identity.
            Assert.Equal((51.5, -0.1, "Game.V1", "identity-1"), (request.Latitude, request.Longitude, request.GameName, request.IdentityId));
            Assert.Equal(("192.0.2.7", 65398, 65399), (host.IpAddress, host.LobbyPort, host.GamePort));
        }
    }
}
