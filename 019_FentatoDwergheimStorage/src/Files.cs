/*
 * Builds every path the game keeps under the local application data folder, and lists the save
 * files in the Saves folder. All relative paths share one prefix made of SellaTia and
 * GameUserFilesRoot. They start with a separator so that other classes can append them to the
 * local folder with +. Save files carry the .drg extension, which SaveGameFiles,
 * NameToSavePathWithExtension and GameFileLister all depend on.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fentato.Dwergheim.Storage
{
    public static class Files
    {
        /// <summary>
        /// Static initializers run in declaration order, so this value is set before the paths
        /// below are built. Assigning it later does not change those paths.
        /// </summary>
        public static string GameUserFilesRoot = "Dwerg Saga";
        public static readonly string CloudRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}Cloud";
        public static readonly string CloudUserRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}Cloud{Path.DirectorySeparatorChar}User.pb";
        public static readonly string CloudCredentialsRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}Cloud{Path.DirectorySeparatorChar}Credentials.pb";
        public static readonly string TribeFileRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}Clan.drt";
        public static readonly string SaveFolderRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}Saves";
        public static readonly string UserOptionsFileRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}UserOptions.pb";
        public static readonly string WorldLogFileRelativePath = $"{Path.DirectorySeparatorChar}SellaTia{Path.DirectorySeparatorChar}{GameUserFilesRoot}{Path.DirectorySeparatorChar}WorldLog.csv";

        public static IEnumerable<string> SaveGameFiles()
        {
            var saveDirectory = SaveDirectory();
            // EnumerateFiles throws if the Saves folder does not exist, so
            // CreateApplicationDirectories must have run first.
            return Directory.EnumerateFiles(saveDirectory, "*.drg");
        }

        public static string SaveDirectory()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return localFolder + SaveFolderRelativePath;
        }

        public static string NameToSavePathWithExtension(string filename)
        {
            // ChangeExtension replaces any extension the name already has, so "Autosave003" and
            // "Autosave003.txt" both become Autosave003.drg inside the Saves folder.
            return Path.ChangeExtension(Path.Combine(SaveDirectory(), filename), ".drg");
        }

        public static void CreateApplicationDirectories()
        {
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            var saveFolder = localFolder + SaveFolderRelativePath;
            var cloudFolder = localFolder + CloudRelativePath;

            try
            {
                // CreateDirectory also creates any missing parent folders and does nothing for a
                // folder that already exists. Any failure here is swallowed.
                Directory.CreateDirectory(saveFolder);
                Directory.CreateDirectory(cloudFolder);
            }
            catch (Exception)
            {}
        }
    }
}
