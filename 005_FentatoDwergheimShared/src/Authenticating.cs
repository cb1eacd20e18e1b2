/*
 * Declares the account operations as one contract. Sign-in and token refresh return an
 * AuthenticatedUser. The password, code and sign-up calls report success as a bool. SignOut and
 * the Credentials property are the only synchronous members.
 */
using System.Threading.Tasks;
using Fentato.Dwergheim.Models.User;

namespace Fentato.Dwergheim.Shared
{
	public interface Authenticating
	{
		object Credentials { get; }
		Task<AuthenticatedUser> SignIn(string email, string password);
		Task<bool> UpdatePassword(string email, string newPassword, string code);
		Task<bool> ResetPassword(string email);
		Task<bool> ResendAccessCode(string email);
		Task<bool> VerifyAccessCode(string email, string verificationCode);
		Task<bool> SignUp(string email, string password);
		Task<AuthenticatedUser> RefreshTokens(AuthenticatedUser userToRefresh);
		Task RefreshIdentity();
		void SignOut();
		Task DeleteAccount(AuthenticatedUser userToDelete);
		Task<string> GetUserIdentityId();
	}
}
