/*
 * Decides whether stored credentials can still be used. All five fields must be non-empty, and the
 * expiration must lie more than five minutes after the current UTC time.
 */
using System;
using System.Globalization;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Models.User
{
    public static class CredentialsExtensions
    {
        public static bool AreValid(this Credentials self)
        {
            var accessIsValid = !string.IsNullOrEmpty(self.IdentityId) &&
                           !string.IsNullOrEmpty(self.AccessKeyId) &&
                           !string.IsNullOrEmpty(self.SecretAccessKey) &&
                           !string.IsNullOrEmpty(self.SessionToken) &&
                           !string.IsNullOrEmpty(self.Expiration);
            if (accessIsValid)
            {
                try
                {
                    // Any parse failure, such as a different format, is caught below and gives
                    // false. For example, an expiration of 12:10 with the time now 12:06 fails,
                    // since 12:11 is not earlier than 12:10.
                    var expires = DateTime.ParseExact(self.Expiration, "yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
                    if (DateTime.UtcNow.AddMinutes(5) < expires)
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }

            return false;
        }
    }
}
