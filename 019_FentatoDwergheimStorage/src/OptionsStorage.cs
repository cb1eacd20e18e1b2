/*
 * Keeps every user setting in one serialized UserOptions file under the local application data
 * folder: key mappings, continue, audio, video, personality test scores and analytics. Each
 * section has a load method that reads the whole file and returns one property. Each section also
 * has a save method that reads the file, replaces that one property and rewrites the whole file
 * through SaveUserOptions. Because every save is a read-modify-write of the full object, saving
 * one section leaves the others as they are on disk. Failures come back as null, a default object
 * or false, not as exceptions.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using System;
using System.Collections.Generic;
using System.IO;

namespace Fentato.Dwergheim.Storage
{
    public class OptionsStorage : OptionsStoring
    {
        public List<KeyCommandMap> LoadKeyboardMapping()
        {
            try
            {
                var userOptions = LoadUserOptions();
                // The null-conditional guards against a null result from LoadUserOptions. The
                // returned list itself can still be null.
                return userOptions?.KeyboardCommandMappings;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SaveKeyboardMapping(List<KeyCommandMap> keyCommandMaps)
        {
            try
            {
                var userOptions = LoadUserOptions();
                // The stored list is emptied and refilled in place. If the list is null, this
                // throws and the method reports false.
                userOptions.KeyboardCommandMappings.Clear();
                userOptions.KeyboardCommandMappings.AddRange(keyCommandMaps);
                return SaveUserOptions(userOptions);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Falls back to a fresh UserOptions on any read failure. If the file is missing or
        /// unreadable, the next section save therefore writes default values for every other
        /// section.
        /// </summary>
        public UserOptions LoadUserOptions()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                var filepath = localFolder + Files.UserOptionsFileRelativePath;
                UserOptions loadedUserOptions = null;
                using (var stream = File.OpenRead(filepath))
                {
                    loadedUserOptions = SimpleSerializer.FromStream<UserOptions>(stream);
                }
                return loadedUserOptions;
            }
            catch (Exception)
            {
                return new UserOptions();
            }
        }

        public ContinueOptions LoadContinueOptions()
        {
            try
            {
                var userOptions = LoadUserOptions();
                // Unlike the other loaders, this one never returns null: a missing section or any
                // failure gives a default ContinueOptions.
                return userOptions?.Continue ?? new ContinueOptions();
            }
            catch (Exception)
            {
                return new ContinueOptions();
            }
        }

        public void SaveContinueOptions(ContinueOptions continueOptions)
        {
            try
            {
                var userOptions = LoadUserOptions();
                userOptions.Continue = continueOptions;
                // The save result is thrown away, so callers get no signal that writing failed.
                SaveUserOptions(userOptions);
            }
            catch
            {
            }
        }

        public AudioOptions LoadAudioOptions()
        {
            try
            {
                var userOptions = LoadUserOptions();
                // Gives null when the stored options have no audio section.
                return userOptions?.Audio;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SaveAudioOptions(AudioOptions audioOptions)
        {
            try
            {
                var userOptions = LoadUserOptions();
                // Replaces only the audio section before the full rewrite. The video, personality
                // score and analytics savers below use the same pattern.
                userOptions.Audio = audioOptions;
                return SaveUserOptions(userOptions);
            }
            catch
            {
                return false;
            }
        }

        public VideoOptions LoadVideoOptions()
        {
            try
            {
                var userOptions = LoadUserOptions();
                return userOptions?.Video;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SaveVideoOptions(VideoOptions videoOptions)
        {
            try
            {
                var userOptions = LoadUserOptions();
                userOptions.Video = videoOptions;
                return SaveUserOptions(userOptions);
            }
            catch
            {
                return false;
            }
        }

        public PersonalityDimensions LoadPersonalityTestScores()
        {
            try
            {
                var userOptions = LoadUserOptions();
                return userOptions?.PersonalityTestScores;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SavePersonalityTestScores(PersonalityDimensions scores)
        {
            try
            {
                var userOptions = LoadUserOptions();
                userOptions.PersonalityTestScores = scores;
                return SaveUserOptions(userOptions);
            }
            catch
            {
                return false;
            }
        }

        public AnalyticOptions LoadAnalyticOptions()
        {
            try
            {
                var userOptions = LoadUserOptions();
                return userOptions?.Analytics;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SaveAnalyticOptions(AnalyticOptions analytics)
        {
            try
            {
                var userOptions = LoadUserOptions();
                userOptions.Analytics = analytics;
                return SaveUserOptions(userOptions);
            }
            catch
            {
                return false;
            }
        }

        public bool SaveUserOptions(UserOptions options)
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                var filepath = localFolder + Files.UserOptionsFileRelativePath;
                using (var stream = File.Create(filepath))
                {
                    SimpleSerializer.IntoStream(options, stream);
                    // Trims the file to the bytes just written, so no data is left after the new
                    // options.
                    stream.SetLength(stream.Position);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
