/*
 * Checks that a GoogleAnalytics tracker posts events only between Enable and Disable. Its
 * HttpClient's handler records each request instead of sending it. The test sends four events, two
 * of them while opted in. It then waits up to five seconds for each of two forms and sorts them so
 * the check does not depend on their arrival order. Last, it checks that no third form comes
 * within 200 ms.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Fentato.Analytics.Google.Tests
{
    public class GoogleAnalyticsTests
    {
        /// <summary>
        /// Stands in for the analytics host: keeps each posted form and answers OK.
        /// </summary>
        private class CollectingHandler : HttpMessageHandler
        {
            public readonly BlockingCollection<string> Forms = new BlockingCollection<string>();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The method, path and request body are joined with "?", so an expected entry
                // reads like a URL even though the fields travel in the body.
                Forms.Add(request.Method + " " + request.RequestUri.AbsolutePath + "?" + await request.Content.ReadAsStringAsync());
                return new HttpResponseMessage(HttpStatusCode.OK);
            }
        }

        [Fact]
        public void SendsEventsOnlyWhileThePlayerHasOptedIn()
        {
            var host = new CollectingHandler();
            Analysing tracker = new GoogleAnalytics("TRACKER", new HttpClient(host));

            tracker.SendEvent("InGame", "StartGameplay", "before");
            tracker.Enable("player-1");
            tracker.SendEvent("InGame", "StartGameplay", "SinglePlayer");
            tracker.Disable();
            tracker.SendEvent("InGame", "EndGameplay", "after");
            tracker.Enable("player-1");
            // The fourth argument becomes ev; the three-argument call above is expected to post
            // ev=0.
            tracker.SendEvent("InGame", "EndGameplay", "Multiplayer", 12);

            // A form that does not arrive within five seconds becomes null, which then fails the
            // equality check.
            var sent = Enumerable.Range(0, 2).Select(_ => host.Forms.TryTake(out var form, 5000) ? form : null).ToList();

            Assert.Equal(new[]
            {
                "POST /collect?v=1&t=event&tid=TRACKER&cid=player-1&ec=InGame&ea=EndGameplay&el=Multiplayer&ev=12",
                "POST /collect?v=1&t=event&tid=TRACKER&cid=player-1&ec=InGame&ea=StartGameplay&el=SinglePlayer&ev=0",
            }, sent.OrderBy(form => form, StringComparer.Ordinal));
            Assert.False(host.Forms.TryTake(out _, 200));
        }
    }
}
