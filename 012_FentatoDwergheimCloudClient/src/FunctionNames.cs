/*
 * Holds the cloud function names that CloudGame and CloudTribe put into the invocation path of
 * each signed request. Each value must match a deployed function name.
 */
namespace Fentato.Dwergheim.Cloud.Client
{
    internal static class FunctionNames
    {
        internal static string DownloadTribe = "dwergheim-lambdas-pipelin-DwergheimDownloadTribeFu-1MH2LO019NBZA"; 
        internal static string UploadTribe = "dwergheim-lambdas-pipelin-DwergheimUploadTribeFunc-TWCX7JS7Y6T0";
        internal static string DeleteTribe = "dwergheim-lambdas-pipelin-DwergheimDeleteTribeFunc-170XUPWG3NABL";
        internal static string ConnectToGame = "dwergheim-lambdas-pipelin-DwergheimConnectToGameFu-IWXDRGZRP3YH";
    }
}
