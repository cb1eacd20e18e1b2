/*
 * Selectors for base locations. The directory kinds run from 0 to 23 with no gaps, and
 * FindPathInstallationLocationDirectory, at zero, is what an unset field holds.
 */
namespace Fentato.Storage
{
    public enum PathBaseDirectory : uint
    {
        FindPathInstallationLocationDirectory = 0,
        FindPathAddOnsDirectory = 1,
        FindPathAppsDirectory = 2,
        FindPathBinDirectory = 3,
        FindPathBootDirectory = 4,
        FindPathCacheDirectory = 5,
        FindPathDataDirectory = 6,
        FindPathDevelopDirectory = 7,
        FindPathDevelopLibDirectory = 8,
        FindPathDocumentationDirectory = 9,
        FindPathEtcDirectory = 10,
        FindPathFontsDirectory = 11,
        FindPathHeadersDirectory = 12,
        FindPathLibDirectory = 13,
        FindPathLogDirectory = 14,
        FindPathMediaNodesDirectory = 15,
        FindPathPackagesDirectory = 16,
        FindPathPreferencesDirectory = 17,
        FindPathServersDirectory = 18,
        FindPathSettingsDirectory = 19,
        FindPathSoundsDirectory = 20,
        FindPathSpoolDirectory = 21,
        FindPathTranslatorsDirectory = 22,
        FindPathVarDirectory = 23,
        /// <summary>
        /// The two path selectors jump to 1000 and 1001 and sit apart from the directory range, so
        /// a range check of 0 to 23 excludes them.
        /// </summary>
        FindPathImagePath = 1000,
        FindPathPackagePath = 1001,
    }
}
