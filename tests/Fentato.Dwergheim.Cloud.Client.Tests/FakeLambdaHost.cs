/*
 * Supplies the two test doubles that the cloud tribe tests hand to CloudTribe: an HTTP handler in
 * place of the Lambda endpoint and a signed-in authenticator. The handler turns each request's
 * host and path into a function key, records that key with the body and authorization, and replies
 * with the JSON queued under the key. The authenticator supplies the fixed identity and session
 * credentials that the client signs with.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models.User;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Cloud.Client.Tests
{
    /// <summary>
    /// Stands in for the Lambda host: keeps each invocation (host and function name, JSON body, authorization)
    /// and answers with the JSON the test gives for that function.
    /// </summary>
    internal class FakeLambdaHost : HttpMessageHandler
    {
        /// <summary>
        /// Holds one entry per request, in arrival order; tests read them back with Assert.Single
        /// or by index.
        /// </summary>
        internal readonly List<(string Function, string Body, string Authorization)> Invocations = new List<(string, string, string)>();
        /// <summary>
        /// Keyed the same way as the recorded function: host, then a space, then the function name.
        /// Each key must be filled before the call that needs it.
        /// </summary>
        internal readonly Dictionary<string, string> Replies = new Dictionary<string, string>();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // https://lambda.{region}.amazonaws.com/2015-03-31/functions/{name}/invocations
            var function = request.RequestUri.Host + " " + request.RequestUri.AbsolutePath.Replace("/2015-03-31/functions/", "").Replace("/invocations", "");
            // Reading the Authorization header expects every request to arrive signed; the body is
            // read as text so tests can parse it as JSON.
            Invocations.Add((function, await request.Content.ReadAsStringAsync(), request.Headers.Authorization.ToString()));
            // A function with no queued reply throws KeyNotFoundException out of SendAsync; every
            // answer that is sent is 200 OK.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Replies[function], Encoding.UTF8) };
        }
    }

    /// <summary>
    /// A signed-in player: fixed identity and session credentials.
    /// </summary>
    internal class SignedIn : Authenticating
    {
        /// <summary>
        /// AKID is the access key the upload test expects after Credential= in the signature, and
        /// identity-1 is the IdentityId it expects in the request body.
        /// </summary>
        public object Credentials { get; } = new Credentials { IdentityId = "identity-1", AccessKeyId = "AKID", SecretAccessKey = "secret", SessionToken = "token" };
        public Task<string> GetUserIdentityId() => Task.FromResult("identity-1");
        public Task RefreshIdentity() => Task.CompletedTask;
        /// <summary>
        /// Members from here on throw NotSupportedException, so any test path that reaches sign-in,
        /// password, account or sign-out calls fails at once.
        /// </summary>
        public Task<AuthenticatedUser> SignIn(string email, string password) => throw new NotSupportedException();
        public Task<bool> UpdatePassword(string email, string newPassword, string code) => throw new NotSupportedException();
        public Task<bool> ResetPassword(string email) => throw new NotSupportedException();
        public Task<bool> ResendAccessCode(string email) => throw new NotSupportedException();
        public Task<bool> VerifyAccessCode(string email, string verificationCode) => throw new NotSupportedException();
        public Task<bool> SignUp(string email, string password) => throw new NotSupportedException();
        public Task<AuthenticatedUser> RefreshTokens(AuthenticatedUser userToRefresh) => throw new NotSupportedException();
        public void SignOut() => throw new NotSupportedException();
        public Task DeleteAccount(AuthenticatedUser userToDelete) => throw new NotSupportedException();
    }
}
