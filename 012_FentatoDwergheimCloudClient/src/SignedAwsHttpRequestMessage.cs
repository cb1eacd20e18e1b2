/*
 * Builds an HTTP request whose body is the given payload and whose headers carry an AWS Signature
 * Version 4 signature for the lambda service. The constructor sets the body, splits the URI into
 * host, path and query, and hashes the payload bytes. ConstructHeaders builds the canonical
 * request, string to sign and signing key with the helpers below, then returns the signed headers
 * plus an Authorization value. The signature embeds the UTC time taken at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using Fentato.Dwergheim.Models.User;
using Newtonsoft.Json;

namespace Fentato.Dwergheim.Cloud.Client
{
    /// <summary>
    /// Creates a Post request to an AWS lambda function that
    /// is authorized using AWS signature.
    /// </summary>
    internal class SignedAwsHttpRequestMessage : HttpRequestMessage
    {        
        internal SignedAwsHttpRequestMessage(HttpMethod httpMethod, string requestUri, string userAgent, string payload, 
            Credentials signingCredentials, string region) : base(httpMethod, requestUri)
        {
            Content = new StringContent(payload);
            // Replaces the default text content type with the same value that ConstructHeaders
            // signs, since a mismatch fails the signature check.
            Content.Headers.Remove("Content-Type");
            Content.Headers.Add("Content-Type", "binary/octet-stream");            

            Uri requestUriParsed = new Uri(requestUri);

            string host = requestUriParsed.Host;
            string path = requestUriParsed.AbsolutePath.Length == 0 ? "/" : requestUriParsed.AbsolutePath;
            string query = requestUriParsed.Query;

            // Uri.Query includes the leading ?, which the canonical query must not contain.
            if (query.Length > 0 && query[0] == '?')
            {
                query = query.Remove(0, 1);
            }			
            
            // StringContent encodes the body as UTF-8 by default, so these are the bytes sent and
            // their length and hash match the signed Content-Length and payload hash.
            byte[] jsonBytes = Encoding.UTF8.GetBytes(payload);
            int contentLength = jsonBytes.Length;
            string contentHash = ComputeSha256Hash(jsonBytes);

            IDictionary<string, string> headers = ConstructHeaders(userAgent, httpMethod.ToString(), host, path, query, contentHash, contentLength, signingCredentials, region);

            foreach (KeyValuePair<string, string> kvp in headers)
            {										
                // The content sets its own type and length. The user agent was read from the
                // client's default headers, which the client adds itself. Authorization is set
                // below with its scheme split out.
                if (kvp.Key != "Content-Type" 
                    && kvp.Key != "Content-Length"
                    && kvp.Key != "User-Agent"
                    && kvp.Key != "Authorization")
                {
                    Headers.Add(kvp.Key, kvp.Value);
                }
            }

            // The value from ConstructHeaders starts at Credential= and omits the scheme, so the
            // scheme is passed separately.
            Headers.Authorization = new AuthenticationHeaderValue("AWS4-HMAC-SHA256", headers["Authorization"]);            
        }        

        private static IDictionary<string, string> ConstructHeaders(string userAgent, string requestMethod, string host, string path, string query, string contentHash, int contentLength, Credentials credentials,  string region)
        {
            //AWS implementaton of the Uri path component is expected to contain encoded chars
            var encodedPath = string.Join("/", path.Split('/').Select(part => EscapeUriDataStringRfc3986(part)));
            // Each segment is escaped on its own and the segments are rejoined, so slashes
            // survive. A path like /2015-03-31/functions/name/invocations splits with an empty
            // first segment, which keeps the leading slash.
            string canonicalUri = encodedPath;
            string canonicalQuery = query;

            var access_key = credentials.AccessKeyId;
            var secret_key = credentials.SecretAccessKey;

            // AWS credential scope support.
            const string algorithm = "AWS4-HMAC-SHA256";
            const string serviceName = "lambda";
            var now = DateTime.UtcNow;
            string dateStamp = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            // The date stamp and X-Amz-Date come from one clock reading, so they cannot fall on
            // different days.
            string amzdate = now.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture) + "Z";
            var credentialScope = string.Format("{0}/{1}/{2}/aws4_request", dateStamp, region, serviceName);
            
            // Signed headers are listed lower-cased, in ordinal order.
            var canonicalHeaderValues =
                new SortedDictionary<string, string>(Comparer<string>.Create((a, b) => string.CompareOrdinal(a.ToLowerInvariant(), b.ToLowerInvariant())))
                {
                    {"Content-Length", contentLength.ToString() },
                    {"Content-Type", "binary/octet-stream" },
                    {"Host", host },
                    {"User-Agent", userAgent },
                    {"x-amz-api-version", "2015-03-31"},
                    {"X-Amz-Content-SHA256", contentHash},
                    {"X-Amz-Date", amzdate},
                    {"X-Amz-Invocation-Type", "RequestResponse" },
                    { "x-amz-security-token", credentials.SessionToken }
                };

            // This gives
            // content-length;content-type;host;user-agent;x-amz-api-version;x-amz-content-sha256;x-amz-date;x-amz-invocation-type;x-amz-security-token.
            // A null session token or user agent makes the Trim below throw.
            var signatureHeaders = string.Join(";", canonicalHeaderValues.Select(kv => kv.Key.ToLowerInvariant()));
            var canonicalHeaders = string.Join("\n", canonicalHeaderValues.Select(x => x.Key.ToLowerInvariant() + ":" + x.Value.Trim())) + "\n";
            
            // Joins method, escaped path, query, header lines, signed header list and payload hash
            // with newlines. The trailing newline of canonicalHeaders leaves a blank line before
            // the list.
            var canonicalRequestHash = HexEncode(Hash(ToBytes(requestMethod + "\n" + canonicalUri + "\n" + canonicalQuery + "\n" + canonicalHeaders + "\n" + signatureHeaders + "\n" + contentHash)));
            var stringToSign = algorithm + "\n" + amzdate + "\n" + credentialScope + "\n" + canonicalRequestHash;
            
            var signingKey = GetSignatureKey(secret_key, dateStamp, region, serviceName);            

            var signature = HexEncode(HmacSha256(stringToSign, signingKey));
            var authorizationHeader = string.Format("Credential={0}/{1}/{2}/{3}/aws4_request, SignedHeaders={4}, Signature={5}", access_key, dateStamp, region, serviceName, signatureHeaders, signature);
            
            // Added after the signed list was built, so Authorization is not itself signed. The
            // constructor reads it back by this key.
            canonicalHeaderValues.Add("Authorization", authorizationHeader);
            return canonicalHeaderValues;
        }
        
        //Escape all reversed characters except / . Convert space to %20 instead of +.
        //Supports UTF-8 strings directly
        private static readonly string[] UriRfc3986CharsToEscape = new[] { "!", "*", "'", "(", ")" };
        /// <summary>
        /// If Uri.EscapeDataString leaves any of ! * ' ( ) unescaped, the loop turns it into its
        /// %XX form, so ( becomes %28. A space is already %20.
        /// </summary>
        private static string EscapeUriDataStringRfc3986(string value)
        {
            var escaped = new StringBuilder(Uri.EscapeDataString(value));

            for (var i = 0; i < UriRfc3986CharsToEscape.Length; i++)
            {
                escaped.Replace(UriRfc3986CharsToEscape[i], Uri.HexEscape(UriRfc3986CharsToEscape[i][0]));
            }
            return escaped.ToString();
        }

        private static byte[] GetSignatureKey(string key, string dateStamp, string regionName, string serviceName)
        {
            // Each step keys an HMAC-SHA256 with the previous result: AWS4 plus the secret, then
            // the date, region, service and finally the fixed aws4_request.
            byte[] kSecret = Encoding.UTF8.GetBytes(("AWS4" + key).ToCharArray());
            byte[] kDate = HmacSha256(dateStamp, kSecret);
            byte[] kRegion = HmacSha256(regionName, kDate);
            byte[] kService = HmacSha256(serviceName, kRegion);
            byte[] kSigning = HmacSha256("aws4_request", kService);

            return kSigning;
        }

        private static byte[] ToBytes(string str)
        {
            return Encoding.UTF8.GetBytes(str.ToCharArray());
        }

        private static string HexEncode(byte[] bytes)
        {
            // BitConverter gives upper-case pairs joined by dashes, so bytes 0x0A, 0xFF become
            // 0A-FF and then 0aff.
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }

        private static byte[] Hash(byte[] bytes)
        {
            return SHA256.Create().ComputeHash(bytes);
        }

        private static byte[] HmacSha256(string data, byte[] key)
        {
            return new HMACSHA256(key).ComputeHash(ToBytes(data));
        }

        private static string ComputeSha256Hash(byte[] rawData)
        {
            // Create a SHA256   
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(rawData);

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // x2 pads each byte to two lowercase digits, so 0x0A becomes 0a, matching
                    // HexEncode.
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }       
    }
}
