/*
 * Account action callbacks: log in, sign up, verify by emailed code, resend code, reset or update
 * password, log out, delete account. Calls carrying credentials or codes return tasks; the others
 * return immediately.
 */
using System.Threading.Tasks;

namespace Fentato.Dwergheim.UI.Screens.User
{
    public interface AuthenticationSelecting
    {
        Task OnLoginSelected(string email, string password);

        void OnShowSignUpSelected();

        Task OnSignUpSelected(string email, string password);

        Task OnVerifySignUpSelected(string email, string verificationCode);

        void OnShowEnterVerificationCodeSelected();

        Task OnResendAccessCodeSelected(string email);

        Task OnResetPasswordSelected(string email);

        Task OnUpdatePasswordSelected(string email, string newPassword, string code);

        void OnLogoutSelected();

        void OnDeleteAccountSelected();
    }
}
