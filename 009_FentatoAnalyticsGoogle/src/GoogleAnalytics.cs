/*
 * Sends analytics events to Google Analytics as form-encoded HTTP posts, but only while Enable has
 * set a non-empty anonymous user id. Disable clears that id, after which events are only logged at
 * debug level. Posting is fire-and-forget, and a continuation later reports the outcome in trace
 * logs.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Fentato.Analytics.Google
{
    public class GoogleAnalytics : Analysing
    {
        private readonly string trackerId;
        private readonly HttpClient httpClient;
        /// <summary>
        /// Null or empty means tracking is off; when set, it is sent as the client id of each hit.
        /// </summary>
        private string anonymousUserId;

        public GoogleAnalytics(string trackerId, HttpClient httpClient)
        {
            this.trackerId = trackerId;
            this.httpClient = httpClient;
        }

        public void Enable(string anonymousUserId)
        {
            this.anonymousUserId = anonymousUserId;
            
        }

        public void Disable()
        {
            anonymousUserId = null;
        }

        public void SendEvent(string eventCatagory, string eventAction, string eventLabel)
        {
            // Sends the event with a value of zero.
            SendEvent(eventCatagory, eventAction, eventLabel, 0);
        }

        public void SendEvent(string eventCatagory, string eventAction, string eventLabel, long eventValue)
        {
            if (string.IsNullOrEmpty(anonymousUserId))
            {
                Log.Debug("No analytic: " + eventCatagory + ", " + eventAction+", "+ eventLabel + ", " + eventValue);
                return;
            }
            Log.Debug("Analytic: " + eventCatagory + ", " + eventAction + ", " + eventLabel+", "+eventValue);

            // The keys are Measurement Protocol fields: version 1, hit type event, tracker id,
            // client id, then category, action, label and value.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                {"v", "1"},
                {"t", "event"},
                {"tid", trackerId},
                {"cid", anonymousUserId},
                {"ec", eventCatagory},
                {"ea", eventAction},
                {"el", eventLabel},
                {"ev", eventValue.ToString()},
            });
            // The task is not awaited, so SendEvent returns before the request completes.
            httpClient.PostAsync("http://www.google-analytics.com/collect", content).ContinueWith(task =>
            {
                var result = task.Result;
                if (result.IsSuccessStatusCode)
                {
                    Log.Trace("Analytic sent OK");
                }
                else
                {
                    Log.Trace("Analytic send failed:");
                    // On failure the response body is read asynchronously and logged as a second
                    // trace line.
                    result.Content.ReadAsStringAsync().ContinueWith(readTask => Log.Trace(readTask.Result));
                }
            });
        }
    }
}
