/*
 * Cuts a peer id down to its last five characters for logs, so "abcdefg" becomes "cdefg". Shorter
 * ids and null come back unchanged.
 */
namespace Fentato.Dwergheim.Shared
{
    public static class PeerIdExtensions
    {
        public static string SanitiseForLogging(this string peerId)
        {
            if (peerId?.Length >= 5)
            {
                return peerId.Substring(peerId.Length - 5, 5);
            }

            return peerId;
        }
    }
}
