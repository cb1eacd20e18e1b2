/*
 * Runs the sign-in flow as a game component: it pushes login, sign-up, verification, password and
 * token-refresh windows on the shared UserInterface and routes their callbacks to the
 * Authenticating service. Each async callback awaits the service, then either moves to the next
 * window or shows the exception message on the screen that made the request. A successful sign-in
 * or token refresh only sets isUserAuthenticated; Update then saves the user, pops all windows and
 * notifies the receiver. LoadContent has to run before any screen is built, because it sets the
 * sprite sheet they all use, and it starts either the stored-credential refresh or the no-user
 * path.
 */
using System;
using System.Threading.Tasks;

using Fentato.MonoGameUI;
using Fentato.Dwergheim.UI.Screens.User;
using Fentato.Dwergheim.UI.Screens;

using TexturePackerLoader;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.Models.User;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.GameComponents.User {
    internal class UserAuthentication : DrawableGameComponent, AuthenticationSelecting {
        private readonly AuthenticationReceiving authenticationReceiving;
        private readonly DwergheimGame dwergheim;
        private readonly UserInterface userInterface;
        private readonly Authenticating authentication;
        private readonly DwergheimAudioPlaying audio;
        /// <summary>
        /// The screen fields are kept so callbacks can report errors on them and pop back to the
        /// login window.
        /// </summary>
        private Login loginScreen;
        private SignUp signUpScreen;
        private VerificationCodeEntry verifyScreen;
        private UpdatePassword updatePasswordScreen;
        private AuthenticationScreen refreshTokensScreen;
        private SpriteSheet uiTextureAtlas;
        /// <summary>
        /// Set by the async sign-in and refresh paths and consumed by Update, so the finishing
        /// steps run inside Update.
        /// </summary>
        private bool isUserAuthenticated;
        private AuthenticatedUser authenticatedUser;
        /// <summary>
        /// Prefills the login email; RefreshTokens sets it from stored credentials, and it stays
        /// empty otherwise.
        /// </summary>
        private string lastSignedInUser = string.Empty;

        public UserAuthentication(DwergheimGame dwergheim, UserInterface userInterface, AuthenticationReceiving authenticationReceiving, Authenticating authentication, DwergheimAudioPlaying audio) : base(dwergheim) {
            this.dwergheim = dwergheim;
            this.userInterface = userInterface;
            this.authenticationReceiving = authenticationReceiving;
            this.authentication = authentication;
            this.audio = audio;
        }

        /// <summary>
        /// Uses uiTextureAtlas, so this only works after LoadContent has run.
        /// </summary>
        public void ShowLoginScreen() {
            Rectangle bounds = GraphicsDevice.Viewport.Bounds;
            loginScreen = new Login(this, bounds.Size, userInterface, uiTextureAtlas, audio) {
                Email = lastSignedInUser
            };
            userInterface.PushWindow(loginScreen);
        }

        /// <summary>
        /// On success it drops the login screen and leaves the rest to Update; on failure the flag
        /// stays false and the error shows on the login screen.
        /// </summary>
        public async Task OnLoginSelected(string email, string password) {
            try {
                authenticatedUser = await authentication.SignIn(email, password);
                loginScreen = null;
                isUserAuthenticated = true;
            } catch (Exception e) {
                loginScreen.OnError("Unable to login. Error: " + e.Message);
            }
        }
        
        public void OnShowSignUpSelected() {
            Rectangle bounds = GraphicsDevice.Viewport.Bounds;
            signUpScreen = new SignUp(this, bounds.Size, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(signUpScreen);
        }

        /// <summary>
        /// After a successful sign-up, OnSignedUp returns to the login window and opens
        /// verification with the email already filled in.
        /// </summary>
        public async Task OnSignUpSelected(string email, string password) {
            try {
                await authentication.SignUp(email, password);
                OnSignedUp(email);
            } catch (Exception e) {
                signUpScreen.OnError("Unable to sign up. Error: " + e.Message);
            }
        }

        public void OnShowEnterVerificationCodeSelected() {
            // Manual path: the verification screen opens with the email left empty for the user to
            // type.
            string message = "If you have previously signed up but have not\nverified, please enter your email address and\nverification code to complete sign up.";
            ShowEnterVerificationScreen(message, string.Empty);
        }

        /// <summary>
        /// On success it pops back to the login window and tells it which email was verified.
        /// </summary>
        public async Task OnVerifySignUpSelected(string email, string verificationCode) {
			try {
                await authentication.VerifyAccessCode(email, verificationCode);
                userInterface.PopToWindow(loginScreen);
                verifyScreen = null;
                loginScreen.OnVerifiedSignUp(email);
            } catch (Exception e) {
                verifyScreen.OnError("Unable to verify sign up. Error: " + e.Message);
            }
        }

        public async Task OnResendAccessCodeSelected(string email) {
            try {
				await authentication.ResendAccessCode(email);
                verifyScreen.OnResentAccessCode(email);
			} catch (Exception e) {
                verifyScreen.OnError("Unable to resend access code. Error: " + e.Message);
			}
        }

        /// <summary>
        /// On success OnResetPassword returns to the login window and pushes an update-password
        /// screen for that email.
        /// </summary>
        public async Task OnResetPasswordSelected(string email) {
            try {
                await authentication.ResetPassword(email);
                OnResetPassword(email);
            } catch (Exception e) {
                loginScreen.OnError("Unable to reset password. Error: " + e.Message);
            }
        }

        /// <summary>
        /// The code is sent with the new password; on success the flow returns to login and the
        /// login screen is told the password changed.
        /// </summary>
        public async Task OnUpdatePasswordSelected(string email, string newPassword, string code) {
            try {
                await authentication.UpdatePassword(email, newPassword, code);
                userInterface.PopToWindow(loginScreen);
                updatePasswordScreen = null;
                loginScreen.OnPasswordUpdated(email);
			} catch (Exception e) {
                updatePasswordScreen.OnError("Unable to update password. Error: " + e.Message);
			}
        }

        /// <summary>
        /// Clears cloud-continue state and signs out before dropping the user, then removes every
        /// window and reports that no user is present.
        /// </summary>
        public void OnLogoutSelected() {
            authenticationReceiving.ClearCloudContinue();
            authentication.SignOut();
            authenticatedUser = null;

            userInterface.PopAllWindows();
            authenticationReceiving.OnNoUserFound();
        }

        public void OnDeleteAccountSelected() {
            // Acts only when the top window is an AccountScreen; the modal runs DeleteAccount only
            // on "Delete Account", and "Cancel" carries no action.
            if (userInterface.TopWindow() is AccountScreen accountScreen) {
                accountScreen.ShowDestructiveModalOptions(
                    "Are you sure you want to delete your account?\nYour clan will be deleted permanently.\nThis cannot be undone.",
                    new ModalAction(
                        "Delete Account",
                        () => DeleteAccount(accountScreen)
                    ),
                    new ModalAction(
                        "Cancel"
                    )
                );
            }
        }
        
        private async Task DeleteAccount(AccountScreen accountScreen) {
            // The tribe is deleted before the account, because deleting it needs
            // authenticatedUser.PeerId. A failure hides the busy overlay and shows the error.
            accountScreen.ShowBusy("Deleting account...");

            try {
                authenticationReceiving.ClearCloudContinue();
                await authenticationReceiving.DeleteTribe(authenticatedUser.PeerId);
                await authentication.DeleteAccount(authenticatedUser);
                // The success path then ends the same way as logout: no user, no windows,
                // OnNoUserFound.
                authenticatedUser = null;

                userInterface.PopAllWindows();
                authenticationReceiving.OnNoUserFound();
            } catch (Exception e) {
                accountScreen.OnError("Unable to delete account. Error: " + e.Message);
            }
        }

        /// <summary>
        /// LoadContent sets the sprite sheet and pointer, then loads stored credentials: with none
        /// it goes straight to the no-user path, otherwise it starts a token refresh behind a busy
        /// window.
        /// </summary>
        protected override void LoadContent() {
            uiTextureAtlas = dwergheim.UiSpriteSheet;
            userInterface.Pointer = uiTextureAtlas.Sprite("IconPointer");
            authenticatedUser = AuthenticationStorage.Load();
            if (authenticatedUser == null) {
                authenticationReceiving.OnNoUserFound();
            } else {
                RefreshTokens();
            }

            base.LoadContent();
        }

        public override void Update(GameTime gameTime) {
            // The flag is cleared first so the save and notification run once for each sign-in;
            // the saved user is what the next LoadContent loads.
            if (isUserAuthenticated) {
                isUserAuthenticated = false;

                AuthenticationStorage.Save(authenticatedUser);
                userInterface.PopAllWindows();
                authenticationReceiving.OnUserAuthenticated(authenticatedUser);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Returns to the login window before pushing verification, so any windows above login are
        /// removed.
        /// </summary>
        private void OnSignedUp(string email) {
            userInterface.PopToWindow(loginScreen);
            signUpScreen = null;

            string message = "A verification code has been sent to " + email + ". Please enter the code below to complete sign up.";
            ShowEnterVerificationScreen(message, email);
        }

        private void OnResetPassword(string email) {
            userInterface.PopToWindow(loginScreen);
            Rectangle bounds = GraphicsDevice.Viewport.Bounds;
            updatePasswordScreen = new UpdatePassword(this, email, bounds.Size, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(updatePasswordScreen);
        }

        private void ShowEnterVerificationScreen(string message, string email) {
            Rectangle bounds = GraphicsDevice.Viewport.Bounds;
            verifyScreen = new VerificationCodeEntry(this, message, email, bounds.Size, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(verifyScreen);
        }

        /// <summary>
        /// Pushes a busy screen and records the stored email for login prefill before the call. On
        /// success it pops that screen, replaces the user with the new credentials and sets the
        /// flag for Update. On failure it pops all windows and reports that no user was found,
        /// while lastSignedInUser keeps the stored email.
        /// </summary>
        private async Task RefreshTokens() {
            AuthenticatedUser newCredentials = null;

            Rectangle bounds = GraphicsDevice.Viewport.Bounds;
            refreshTokensScreen = new AuthenticationScreen(this, bounds.Size, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(refreshTokensScreen);
            refreshTokensScreen.ShowBusy("Authenticating...");

            lastSignedInUser = authenticatedUser.Email;
            try {
                newCredentials = await authentication.RefreshTokens(authenticatedUser);
                refreshTokensScreen.HideBusy();
                userInterface.PopWindow();
                refreshTokensScreen = null;

                authenticatedUser = newCredentials;
                isUserAuthenticated = true;
            } catch (Exception) {
                userInterface.PopAllWindows();
                refreshTokensScreen = null;
                authenticationReceiving.OnNoUserFound();
            }
        }
    }
}
