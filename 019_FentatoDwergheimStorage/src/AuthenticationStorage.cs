/*
 * Stores the signed-in user and their credentials as two serialized files in the Cloud folder
 * under the local application data directory, and removes both on sign-out. Each load reads a
 * whole file through SimpleSerializer and turns any failure, such as a missing file or unreadable
 * content, into null. Each save reports success as a bool instead of throwing. The Cloud folder
 * must already exist, which Files.CreateApplicationDirectories arranges; if it does not, every
 * save returns false.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Models.User;
using System;
using System.IO;

namespace Fentato.Dwergheim.Storage
{
    public static class AuthenticationStorage
    {
        public static AuthenticatedUser Load()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                // The relative path starts with a directory separator, so plain string
                // concatenation onto the local folder gives a full path.
                var userFilePath = localFolder + Files.CloudUserRelativePath;
                AuthenticatedUser loadedUser = null;
                using (var stream = File.OpenRead(userFilePath))
                {
                    loadedUser = SimpleSerializer.FromStream<AuthenticatedUser>(stream);
                }
                return loadedUser;
            }
            catch (Exception)
            {
                // Callers cannot tell a missing file from a corrupt one, because both come back as
                // null.
                return null;
            }
        }

        public static bool Save(AuthenticatedUser authenticatedUser)
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var saveFilePath = localFolder + Files.CloudUserRelativePath;

            try
            {
                using (var stream = File.Create(saveFilePath))
                {
                    SimpleSerializer.IntoStream(authenticatedUser, stream);
                    // Trims the file length to the bytes just written, so nothing is left after
                    // the serialized data.
                    stream.SetLength(stream.Position);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Credentials LoadCredentials()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                var credentialsFilePath = localFolder + Files.CloudCredentialsRelativePath;
                Credentials loadedCredentials = null;
                using (var stream = File.OpenRead(credentialsFilePath))
                {
                    loadedCredentials = SimpleSerializer.FromStream<Credentials>(stream);
                }
                return loadedCredentials;
            }
            catch (Exception)
            {
                // Uses the same null-on-failure rule as Load, here for the credentials file.
                return null;
            }
        }

        public static bool SaveCredentials(Credentials credentials)
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var saveFilePath = localFolder + Files.CloudCredentialsRelativePath;

            try
            {
                using (var stream = File.Create(saveFilePath))
                {
                    SimpleSerializer.IntoStream(credentials, stream);
                    stream.SetLength(stream.Position);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the credentials file before the user file. If the first delete throws, the
        /// second is skipped and the error is swallowed. A file that is already absent raises no
        /// error from File.Delete.
        /// </summary>
        public static void DeleteAll()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            try
            {
                var credentialsFilePath = localFolder + Files.CloudCredentialsRelativePath;
                var saveFilePath = localFolder + Files.CloudUserRelativePath;

                File.Delete(credentialsFilePath);
                File.Delete(saveFilePath);
            }
            catch (Exception)
            {}
        }
    }
}
